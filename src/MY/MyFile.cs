/*
 * Finds a file name that does not yet exist in the same folder, so new output can sit beside an
 * existing file.
 */
using System.IO;
using System;
using System.Collections.Generic;

namespace MY
{
    public class MyFile
    {
        // versione preventiva di un nome di file inesistente in una cartella
        public static string GetFirstFreeFilename(string filenameCompleto)
        {
            if (!File.Exists(filenameCompleto)) return filenameCompleto;
            // Tries name_1 through name_10 in turn: if report.pdf and report_1.pdf exist,
            // report_2.pdf is returned.
            int num = 0;
            var dir = Path.GetDirectoryName(filenameCompleto) ?? ".";
            var file = Path.GetFileNameWithoutExtension(filenameCompleto);
            var ext = Path.GetExtension(filenameCompleto);
            string newfilename;
            do
            {
                num++;
                // questo nome è in stile Windows --> HTMLHelperBuilder_2.docx
                newfilename = Path.Combine(dir, file + "_" + num + ext);
                // mi fermo all'indice 9
            } while ((num <= 9) && File.Exists(newfilename));
            // When even name_10 exists, a new GUID is inserted instead, which gives a name that in
            // practice is unused.
            if (File.Exists(newfilename))
            {
                // questo nome è in stile Linux  --> HTMLHelperBuilder.234233.docx
                newfilename = Path.Combine(dir, file + "." + System.Guid.NewGuid().ToString() + ext);
            }
            return newfilename;
        }

        // The file paths among the arguments: switches (starting with '-') are left out, a path
        // with * or ? becomes the files it matches in its folder, any other path stays as it is,
        // so a missing file is still visited and counted.
        public static string[] ExpandFilePaths(string[] args)
        {
            var files = new List<string>();
            foreach (var arg in args)
            {
                if (arg.StartsWith('-'))
                    continue;
                if (arg.IndexOfAny(new[] { '*', '?' }) < 0)
                    files.Add(arg);
                else
                {
                    var dir = Path.GetDirectoryName(arg);
                    dir = string.IsNullOrEmpty(dir) ? "." : dir;
                    if (Directory.Exists(dir))
                        files.AddRange(Directory.GetFiles(dir, Path.GetFileName(arg)));
                }
            }
            return files.ToArray();
        }

    }
}
