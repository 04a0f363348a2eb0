/*
 * Turns a file into a sparse copy: a 4-byte header holding its size in whole megabytes, then each
 * non-zero 512-byte sector within those megabytes, preceded by its 4-byte sector number.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
namespace ConsoleApp7
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Count() == 0)
            {
                Console.WriteLine("Please input file name!");
                Console.ReadKey();
                System.Environment.Exit(0);
            }
            // CreateNew below throws if the output already exists, so any earlier output is
            // removed first.
            if (File.Exists(args[0] + ".raw")) { File.Delete(args[0] + ".raw"); }
            FileStream fs = new FileStream(args[0], FileMode.Open);
            FileStream fd = new FileStream(args[0]+".raw", FileMode.CreateNew);
            byte[] sector = new byte[512];
            uint index = (uint)(fs.Length / 1024 / 1024);
            fd.Write(BitConverter.GetBytes(index), 0, 4);
            // A trailing partial megabyte is never scanned: a 1.5 MiB input gives header 1 and
            // 2048 sectors checked.
            while (fs.Position < fs.Length / 1024 / 1024 * 1048576)
            {
                bool empty = true;
                fs.Read(sector, 0, sector.Length);
                for (int i = 0; i < sector.Length; i++)
                {
                    if (sector[i] != 0) { empty = false; break; }
                }
                if (!empty)
                {
                    // Position is already past the sector just read, so position 1024 gives sector
                    // 1.
                    index = (uint)(fs.Position / sector.Length - 1);
                    fd.Write(BitConverter.GetBytes(index), 0, 4);
                    fd.Write(sector, 0, sector.Length);
                    Console.WriteLine("{0}", index);
                }
            }
            fd.Close();
            Console.WriteLine("Done!");
        }
    }
}
