/*
 * Builds an update.zip holding one build.prop line in a fresh temporary directory, runs the
 * ExtractExpectedVersions entry point, then checks its console line and ExpectedVersions.json.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using Xunit;

public class ProgramTests
{
    [Theory]
    [InlineData("rayfin.rom.version=2.4.1-beta+g1a2b", "2.4.1-beta", "2.4.1-beta+g1a2b")]
    [InlineData("ro.build.id=x", "", "")]
    public void WritesExpectedVersions(string prop, string app_version, string rom_version)
    {
        // The program uses relative paths, so each run gets its own working directory.
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        Directory.CreateDirectory("SoldeNiaSoftwareUpdate/Rom");
        using (var archive = ZipFile.Open("SoldeNiaSoftwareUpdate/Rom/update.zip", ZipArchiveMode.Create))
        using (var writer = new StreamWriter(archive.CreateEntry("system/build.prop").Open()))
            writer.Write(prop + "\n");
        var output = new StringWriter();
        Console.SetOut(output);

        Assembly.Load("ExtractExpectedVersions").EntryPoint.Invoke(null, new object[] { new string[0] });

        Assert.Equal("Detected ROM Version: " + rom_version + Environment.NewLine, output.ToString());
        // The JSON must match exactly: "\n" line breaks, four-space indent and no trailing
        // newline.
        Assert.Equal("{\n" +
            "    \"AppVersion\": \"" + app_version + "\",\n" +
            "    \"RomVersion\": \"" + rom_version + "\"\n" +
            "}", File.ReadAllText("ExpectedVersions.json"));
    }
}
