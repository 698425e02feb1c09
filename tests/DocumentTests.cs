/*
 * Checks the document types for four things: which property changes raise events and set the
 * modified flag, what a copy keeps, how documents are saved into a shared stream and restored in
 * order, and the language each typed document starts with. Restoring always goes through the same
 * reflection call on the non-public constructor that the host uses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using MastercamExtensions.ImportExport.Serialization;
using MastercamExtensions.ImportExport.Serialization.Binary;
using Xunit;

namespace Editor.Models.Tests
{
    public class DocumentTests
    {
        #region Helpers

        /// <summary>
        /// Restores a document through its protected constructor, as the host does.
        /// </summary>
        private static T Restore<T>(BinaryDeserializationInfo serializationInfo)
        {
            // DoNotWrapExceptions lets a constructor's exception surface as itself instead of a
            // TargetInvocationException, which the unknown-version test relies on.
            return (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DoNotWrapExceptions,
                null, new object[] { serializationInfo }, null);
        }

        #endregion

        #region Edit

        [Fact]
        public void EditNotifiesAndMarksModifiedOnlyForTextAndEncoding()
        {
            var document = new CodeDocument();
            var changes = new List<string>();
            // Each entry records the property name together with IsModified as it was when the
            // event fired.
            document.PropertyChanged += (sender, e) => changes.Add(e.PropertyName + ":" + document.IsModified);

            document.FilePath = "a.nc";
            document.IsReadOnly = true;
            document.LanguageKey = LanguageKey.NC;
            // Setting the same path a second time adds no entry, since the expected list holds
            // FilePath only once.
            document.FilePath = "a.nc";
            Assert.False(document.IsModified);

            // Traced: this set records Text:False, then IsModified:True, so Text notifies before
            // the flag flips. The repeated set two lines down adds nothing.
            document.Text = "G0 X1";
            document.Encoding = Encoding.Unicode;
            document.Text = "G0 X1";
            // A null text throws and leaves the previous text in place, as the last assertion
            // shows.
            Assert.Throws<ArgumentNullException>(() => document.Text = null);

            // The expected list has no events for the second path set, the repeated text or the
            // failed null set.
            Assert.Equal(new[] { "FilePath:False", "IsReadOnly:False", "LanguageKey:False", "Text:False", "IsModified:True", "Encoding:True" }, changes);
            Assert.Equal("G0 X1", document.Text);
        }

        #endregion

        #region Copy

        [Fact]
        public void CopyKeepsEveryFieldAndStartsUnmodified()
        {
            var source = new NCCodeDocument { Text = "G1 Y2", Encoding = Encoding.ASCII, FilePath = "b.nc", IsReadOnly = true, NCConfiguration = "mill" };

            var copy = new NCCodeDocument(source);

            // Setting Text marked the source as modified, while the copy starts unmodified even
            // though it holds the same text.
            Assert.True(source.IsModified);
            Assert.False(copy.IsModified);
            Assert.Equal(("G1 Y2", Encoding.ASCII, "b.nc", true, LanguageKey.NC, "mill"),
                (copy.Text, copy.Encoding, copy.FilePath, copy.IsReadOnly, copy.LanguageKey, copy.NCConfiguration));
            Assert.Throws<ArgumentNullException>(() => new CodeDocument(null));
        }

        [Fact]
        public void VBScriptDocumentCarriesItsKeyIntoACopy()
        {
            var document = new MastercamVBScriptCodeDocument { Text = "MsgBox 1" };

            var copy = new MastercamVBScriptCodeDocument(document);

            Assert.Equal(LanguageKey.MastercamVBScript, copy.LanguageKey);
            Assert.Equal("MsgBox 1", copy.Text);
        }

        #endregion

        #region Save and restore

        [Fact]
        public void SavedDocumentsComeBackInOrder()
        {
            var document = new CodeDocument { Text = "line", Encoding = Encoding.Unicode, FilePath = null, IsReadOnly = true, LanguageKey = LanguageKey.SQL };
            var post = new PostCodeDocument { Text = "post", FilePath = "c.pst", LanguageKey = LanguageKey.Text };
            var stream = new MemoryStream();
            IBinarySerializable serializable = document;
            // Both documents are written one after another into the same stream, each through its
            // own BinarySerializationInfo.
            serializable.Serialize(new BinarySerializationInfo(stream));
            serializable = post;
            serializable.Serialize(new BinarySerializationInfo(stream));

            stream.Position = 0;
            // One reader is shared so that the second Restore continues after the first store. The
            // restore order must match the write order.
            var serializationInfo = new BinaryDeserializationInfo(stream);
            var restored = Restore<CodeDocument>(serializationInfo);
            var restoredPost = Restore<PostCodeDocument>(serializationInfo);

            // The encoding is asserted back as UTF8 although Unicode was set, while the null path
            // comes back as null.
            Assert.Equal(("line", Encoding.UTF8, null, true, LanguageKey.SQL),
                (restored.Text, restored.Encoding, restored.FilePath, restored.IsReadOnly, restored.LanguageKey));
            // Asserted: the restored post has LanguageKey MPNET even though Text was assigned
            // before saving, and IsReadOnly is false.
            Assert.Equal(("post", "c.pst", false, LanguageKey.MPNET),
                (restoredPost.Text, restoredPost.FilePath, restoredPost.IsReadOnly, restoredPost.LanguageKey));
        }

        [Fact]
        public void UnknownDataVersionThrows()
        {
            var stream = new MemoryStream();
            // Writes only a store header with version 1 and no values behind it.
            new BinarySerializationInfo(stream).CreateDataStore(1);
            stream.Position = 0;

            Assert.Throws<UnknownDataVersionException>(() => Restore<CodeDocument>(new BinaryDeserializationInfo(stream)));
        }

        #endregion

        #region Typed documents

        [Fact]
        public void TypedDocumentsStartWithTheirLanguage()
        {
            Assert.Equal(LanguageKey.Text, new CodeDocument().LanguageKey);
            Assert.Equal(LanguageKey.NC, new NCCodeDocument().LanguageKey);
            Assert.Equal(LanguageKey.MPNET, new PostCodeDocument().LanguageKey);
            Assert.Equal(LanguageKey.MastercamVBScript, new MastercamVBScriptCodeDocument().LanguageKey);
        }

        [Fact]
        public void NCConfigurationNotifiesWithoutMarkingModified()
        {
            var document = new NCCodeDocument();
            var changes = new List<string>();
            document.PropertyChanged += (sender, e) => changes.Add(e.PropertyName);

            // This change raises its own event but leaves IsModified false and raises no
            // IsModified event.
            document.NCConfiguration = "lathe";

            Assert.Equal(new[] { nameof(NCCodeDocument.NCConfiguration) }, changes);
            Assert.False(document.IsModified);
        }

        #endregion
    }
}
