/*
 * Holds the text of one editable document along with its encoding, file path, read-only flag and
 * language, and writes it to and reads it from binary job data. Property setters go through
 * ModelBase.SetProperty, so each real change raises PropertyChanged. Only text and encoding
 * changes also mark the document modified. Serialize and the deserializing constructor share one
 * field order, which is tagged as data version 0.
 */
using System;
using System.Text;
using MastercamExtensions.ImportExport.Serialization.Binary;
using Microsoft.Win32;

namespace Editor.Models
{
    [BinarySerializable("F02DFCCC-7A91-4EA4-B0B0-4EBCBA09EC7F")]
    public class CodeDocument : ModelBase, IBinarySerializable
    {
        #region Fields

        private bool isReadOnly;
        private string text = string.Empty;
        /// <summary>
        /// Encoding is not part of the binary data, so every deserialized document is reset to
        /// UTF-8 whatever encoding it had before.
        /// </summary>
        private Encoding encoding = Encoding.UTF8;
        private string filePath = string.Empty;
        private LanguageKey languageKey = LanguageKey.Text;

        #endregion


        #region Constructors

        public CodeDocument()
        {
        }

        /// <summary>
        /// Copies every field of the source. The implicit base constructor leaves IsModified false,
        /// so the copy starts unmodified even when the source was modified.
        /// </summary>
        public CodeDocument(CodeDocument codeDocument)
        {
            if (codeDocument == null)
            {
                throw new ArgumentNullException(nameof(codeDocument));
            }

            text = codeDocument.text;
            encoding = codeDocument.encoding;
            filePath = codeDocument.filePath;
            isReadOnly = codeDocument.isReadOnly;
            languageKey = codeDocument.languageKey;
        }

        /// <summary>
        /// Lets subclasses choose their language in place of the Text default.
        /// </summary>
        protected CodeDocument(LanguageKey languageKey)
            : this()
        {
            this.languageKey = languageKey;
        }

        protected CodeDocument(BinaryDeserializationInfo serializationInfo)
        {
            // Reads the store written by Serialize. Its version number decides the field layout,
            // and any version other than 0 throws UnknownDataVersionException.
            var dataStore = serializationInfo.GetNextDataStore();

            if (dataStore.Version == 0)
            {
                DeserializeVersion0(dataStore);
            }
            else
            {
                throw new MastercamExtensions.ImportExport.Serialization.UnknownDataVersionException();
            }

            //Always use UTF8 encoding for documents serialized out as part of a job
            encoding = Encoding.UTF8;
        }

        #endregion


        #region Properties

        public string Text
        {
            get { return text; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                // Passing true makes a real change also set IsModified. Assigning equal text
                // raises nothing and leaves IsModified as it is.
                SetProperty(ref text, value, true);
            }
        }

        public Encoding Encoding
        {
            get { return encoding; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                SetProperty(ref encoding, value, true);
            }
        }

        public string FilePath
        {
            get { return filePath; }
            set
            {
                // Path, read-only flag and language pass false, so changing them raises
                // PropertyChanged without marking the document modified.
                SetProperty(ref filePath, value, false);
            }
        }

        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set
            {
                SetProperty(ref isReadOnly, value, false);
            }
        }

        public LanguageKey LanguageKey
        {
            get { return languageKey; }
            set { SetProperty(ref languageKey, value, false); }
        }

        #endregion


        #region Methods

        public override string ToString()
        {
            return Text;
        }

        protected virtual void Serialize(BinarySerializationInfo serializationInfo)
        {
            // Writes version 0 as four values: path, read-only flag, language, then text.
            // DeserializeVersion0 reads them in exactly this order, so changing this layout would
            // break reading data already written as version 0.
            var dataStore = serializationInfo.CreateDataStore(0);

            dataStore.AddString(filePath);
            dataStore.AddBoolean(isReadOnly);
            dataStore.AddEnum(languageKey);
            dataStore.AddString(text);
        }

        private void DeserializeVersion0(DeserializationDataStore data)
        {
            filePath = data.GetString();
            isReadOnly = data.GetBoolean();
            languageKey = data.GetEnum<LanguageKey>();
            text = data.GetString();
        }

        #endregion

        #region IBinarySerializable Members

        /// <summary>
        /// The explicit interface entry forwards to the protected virtual method, so subclasses can
        /// extend serialization by overriding it.
        /// </summary>
        void IBinarySerializable.Serialize(BinarySerializationInfo serializationInfo)
        {
            Serialize(serializationInfo);
        }

        #endregion
    }
}
