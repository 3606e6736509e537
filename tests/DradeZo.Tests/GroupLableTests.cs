using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>GroupLable, run as its own program from a folder of label files.</summary>
    public class GroupLableTests
    {
        [Fact]
        public void LabelFilesAreMovedIntoFoldersNamedByTheirLabelType()
        {
            string dir = Path.Combine(Path.GetTempPath(), "grouplable-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "News.config"), "<root><LabelType>文章</LabelType></root>");
            File.WriteAllText(Path.Combine(dir, "Plain.config"), "<root><LabelType></LabelType></root>");
            File.WriteAllText(Path.Combine(dir, "readme.txt"), "not xml");

            Run(dir);

            Assert.True(File.Exists(Path.Combine(dir, "文章", "News.config")));
            Assert.True(File.Exists(Path.Combine(dir, "未分类", "Plain.config")));
            Assert.True(File.Exists(Path.Combine(dir, "readme.txt")));
            Assert.False(File.Exists(Path.Combine(dir, "News.config")));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ALabelFileAlreadyInItsFolderIsLeftAndTheRestAreSorted()
        {
            string dir = Path.Combine(Path.GetTempPath(), "grouplable-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "文章"));
            File.WriteAllText(Path.Combine(dir, "文章", "News.config"), "<root><LabelType>文章</LabelType></root>");
            File.WriteAllText(Path.Combine(dir, "News.config"), "<root><LabelType>文章</LabelType></root>");
            File.WriteAllText(Path.Combine(dir, "Plain.config"), "<root><LabelType></LabelType></root>");

            Assert.Contains("整理完成", Run(dir));

            Assert.True(File.Exists(Path.Combine(dir, "News.config")));
            Assert.True(File.Exists(Path.Combine(dir, "未分类", "Plain.config")));
            Directory.Delete(dir, true);
        }

        /// <summary>Runs a copy of GroupLable.exe in the folder, answers its prompt and returns what it printed.</summary>
        private static string Run(string dir)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GroupLable.exe");
            File.Copy(exe, Path.Combine(dir, Path.GetFileName(exe)));
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(dir, Path.GetFileName(exe)) + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                WorkingDirectory = dir
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(start))
            {
                process.StandardInput.WriteLine();
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
                return output;
            }
        }
    }
}
