/*
 * Reads and writes a whole List<T> as DataContract XML, one file per type named after the type's
 * short name. The folder is the DataDirectory set on the AppDomain, or else App_Data under the
 * base directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

namespace IncuBird.Infrastructure.Utility
{
    public static class XmlFile
    {
        public static List<T> Read<T>()
        {
            var path = GetPath<T>();
            // A missing file reads as an empty list.
            if (!File.Exists(path))
                return new List<T>();
            using (var stream = File.OpenRead(path))
                return (List<T>)new DataContractSerializer(typeof(List<T>)).ReadObject(stream);
        }

        public static void Write<T>(List<T> items)
        {
            var path = GetPath<T>();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // File.Create truncates the old file, so the list written replaces all earlier
            // content.
            using (var stream = File.Create(path))
                new DataContractSerializer(typeof(List<T>)).WriteObject(stream, items);
        }

        private static string GetPath<T>()
        {
            var folder = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data");
            return Path.Combine(folder, typeof(T).Name + ".xml");
        }
    }
}
