using System;
using System.IO;
using System.IO.Compression;

/// <summary>
/// Extracts the expected ROM version from the update.zip file.
/// It will read the version from the build prop file.
/// It dumps the expected version to a json file.
/// </summary>
class Program
{
    static void Main(string[] args)
    {
        // These stay empty if no build.prop has a version, and the JSON is still written with
        // empty values.
        string rom_version = string.Empty;
        string app_version = string.Empty;

        using (var archive = ZipFile.Open("./SoldeNiaSoftwareUpdate/Rom/update.zip", ZipArchiveMode.Read))
        {
            foreach (var entry in archive.Entries)
            {
                // Name ignores the folder, so a build.prop at any depth counts, and the first one
                // holding a version wins.
                if (entry.Name == "build.prop")
                {
                    var match = System.Text.RegularExpressions.Regex.Match(
                        new StreamReader(entry.Open()).ReadToEnd(),
                        @"rayfin\.rom\.version=((\d+\.\d+(?:\.\d+)?(?:-\w+)?)(?:\+\w+)?)");

                    if (match.Success)
                    {
                        // Group 2 drops the +build suffix, so 1.2.3-beta+abc gives AppVersion
                        // 1.2.3-beta and RomVersion 1.2.3-beta+abc.
                        app_version = match.Groups[2].Value;
                        rom_version = match.Groups[1].Value;
                        break;
                    }
                }
            }
        }

        Console.WriteLine("Detected ROM Version: " + rom_version);

        var json = "{\n" +
            "    \"AppVersion\": \"" + app_version + "\",\n" +
            "    \"RomVersion\": \"" + rom_version + "\"\n" +
            "}";

        File.WriteAllText("ExpectedVersions.json", json);
    }
}
