/*
 * Reads the file named by the single argument into a post document and prints each property change
 * with the modified flag. It then writes a copy of that document into a memory stream and reads it
 * back through the non-public constructor that takes a BinaryDeserializationInfo, printing the
 * restored path, language and text.
 */
using System;
using System.IO;
using System.Reflection;
using MastercamExtensions.ImportExport.Serialization.Binary;

namespace Editor.Models.Example
{
    /// <summary>
    /// Does a host's part: opens a post file as a document, then saves a copy of it into binary job
    /// data and restores it.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Any other argument count prints usage and exits with 1.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- FILE");
                return 1;
            }

            var document = new PostCodeDocument();
            document.PropertyChanged += (sender, e) => Console.WriteLine($"{e.PropertyName} changed, modified: {document.IsModified}");
            document.FilePath = args[0];
            document.Text = File.ReadAllText(args[0]);

            var stream = new MemoryStream();
            IBinarySerializable copy = new PostCodeDocument(document);
            copy.Serialize(new BinarySerializationInfo(stream));
            // Rewinding is needed, or the reader starts at the end of what was written and has
            // nothing to read.
            stream.Position = 0;

            // The restoring constructor is not public, so it is reached by reflection with
            // NonPublic.
            var restored = (PostCodeDocument)Activator.CreateInstance(typeof(PostCodeDocument), BindingFlags.Instance | BindingFlags.NonPublic,
                null, new object[] { new BinaryDeserializationInfo(stream) }, null);
            Console.WriteLine($"{restored.FilePath} ({restored.LanguageKey}):");
            Console.WriteLine(restored.Text);
            return 0;
        }
    }
}
