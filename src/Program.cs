/*
 * Writes list.txt in the working directory: a first line holding the typed version, then one
 * "path:hash" line for each file found recursively, with the lowercase hex MD5 of its contents.
 * Main walks the tree and writes the lines, and getMD5 hashes one file.
 */
using System.IO;
using System;
using System.Security.Cryptography;
namespace UpdaterMD5
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.Write("Enter version(int):");
            var version = Console.ReadLine();
            // The writer below opens in append mode, so an old list is deleted first or its lines
            // would pile up.
            if (File.Exists("./list.txt"))
            {
                File.Delete("./list.txt");
            }
            // The list is taken before list.txt is recreated, so the manifest never lists itself.
            string[] list = Directory.GetFiles("./", "*.*", SearchOption.AllDirectories);
            StreamWriter wr = new StreamWriter("./list.txt", true);
            try
            {
                wr.WriteLine("version:" + version);

                foreach (string filename in list)
                {
                    if (filename.StartsWith("./.git") || filename=="./UpdaterMD5.exe") continue;
                    // Drops the leading "./" and turns backslashes into slashes, so "./sub\a.dll"
                    // becomes "sub/a.dll".
                    var relativePath = filename.Substring(2).Replace("\\","/");
                    var md5 = getMD5(filename);
                    wr.WriteLine(relativePath + ":" + md5);
                    Console.WriteLine(relativePath+":"+md5);
                }
            }
            finally
            {
                wr.Close();
            }
            Console.Write("Exit...");
            Console.ReadLine();

        }
        static string getMD5(string file)
        {
            using (var md5 = MD5.Create())
            {
                using (var stream = File.OpenRead(file))
                {
                    var hash = md5.ComputeHash(stream);
                    // Sixteen hash bytes become 32 lowercase hex characters once the dashes are
                    // removed.
                    return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
                }
            }
        }
    }
}
