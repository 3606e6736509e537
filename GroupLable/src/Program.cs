/*
 * Sorts every file in the tool's own run directory into a subfolder named by the XML element
 * root/LabelType, falling back to a fixed folder name when that element is missing or empty. Each
 * file is parsed, its target folder is resolved and checked to lie inside the run directory, the
 * folder is created if needed, and the file is moved there. Files that are not valid XML, or that
 * fail to move, are left where they are.
 */
using System;
using System.IO;
using System.Xml;

namespace GroupLable
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("正在整理标签分类...");

            // 源目录：工具运行目录
            string sourceDirPath = AppDomain.CurrentDomain.BaseDirectory;
            string targetDirPath = "";

            DirectoryInfo sourceDirectory;
            DirectoryInfo directoryInfo = new DirectoryInfo(sourceDirPath);

            if (directoryInfo.Exists)
            {
                // Only the top level is read, so files already moved into subfolders are not
                // scanned again.
                FileInfo[] files = directoryInfo.GetFiles();
                foreach (FileInfo file in files)
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    // With no resolver, external DTDs or entities are not fetched while loading.
                    xmlDoc.XmlResolver = null;

                    try
                    {
                        using (StreamReader streamReader = file.OpenText())
                        {
                            xmlDoc.Load(streamReader);

                            string labelType = string.Empty;
                            var labelNode = xmlDoc.SelectSingleNode("root/LabelType");
                            if (labelNode != null)
                            {
                                labelType = labelNode.InnerText;
                            }
                            if (string.IsNullOrEmpty(labelType))
                            {
                                labelType = "未分类"; // 如果配置文件中没有指定标签类型，则分类到“未分类”目录
                            }

                            // For example, LabelType "A" resolves to BaseDirectory\A, while "..\x"
                            // resolves outside the run directory and is skipped by the check
                            // below.
                            targetDirPath = Path.GetFullPath(Path.Combine(sourceDirPath, labelType));
                            if (!IsUnderDirectory(targetDirPath, sourceDirPath))
                            {
                                continue;
                            }
                            sourceDirectory = new DirectoryInfo(targetDirPath);
                            if (!sourceDirectory.Exists)
                            {
                                sourceDirectory.Create();
                            }
                        }

                        // The move happens after the reader is disposed, so the file is no longer
                        // open when it is moved.
                        file.MoveTo(targetDirPath + "\\" + file.Name);
                    }
                    catch (XmlException e)
                    {
                        // Parse and IO errors are discarded, and the file stays in place.
                        e.ToString();
                    }
                    catch (IOException e)
                    {
                        e.ToString();
                    }
                }
            }

            Console.WriteLine("整理完成！按回车键退出。");
            Console.ReadLine();
        }

        private static bool IsUnderDirectory(string fullPath, string baseDirPath)
        {
            string basePath = Path.GetFullPath(baseDirPath);
            // A trailing separator stops a sibling such as "C:\toolsX" from matching the base
            // "C:\tools".
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
    }
}
