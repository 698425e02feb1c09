// Stand-in for the host program's binary serialization library, which no registry serves. It holds
// only the members that src/ calls, and writes and reads the values for real through a
// BinaryWriter and a BinaryReader over the job's stream.
using System;
using System.IO;
using System.Text;

namespace MastercamExtensions.ImportExport.Serialization
{
    /// <summary>
    /// Thrown when stored data carries a version that the reading class does not understand.
    /// </summary>
    public class UnknownDataVersionException : Exception
    {
    }
}

namespace MastercamExtensions.ImportExport.Serialization.Binary
{
    /// <summary>
    /// Tags a class with the id under which the host stores it in a job.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class BinarySerializableAttribute : Attribute
    {
        public BinarySerializableAttribute(string id)
        {
        }
    }

    /// <summary>
    /// A class that writes itself into a job's binary data. It is read back through its
    /// constructor that takes a <see cref="BinaryDeserializationInfo"/>.
    /// </summary>
    public interface IBinarySerializable
    {
        void Serialize(BinarySerializationInfo serializationInfo);
    }

    /// <summary>
    /// Writes data stores, one after another, into a stream.
    /// </summary>
    public class BinarySerializationInfo
    {
        #region Fields

        private readonly BinaryWriter writer;

        #endregion

        #region Constructors

        public BinarySerializationInfo(Stream stream)
        {
            writer = new BinaryWriter(stream, Encoding.UTF8, true);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the version, then hands out the store that writes the values behind it.
        /// </summary>
        public SerializationDataStore CreateDataStore(int version)
        {
            writer.Write(version);
            return new SerializationDataStore(writer);
        }

        #endregion
    }

    /// <summary>
    /// Writes one store's values in the order they are added.
    /// </summary>
    public class SerializationDataStore
    {
        #region Fields

        private readonly BinaryWriter writer;

        #endregion

        #region Constructors

        internal SerializationDataStore(BinaryWriter writer)
        {
            this.writer = writer;
        }

        #endregion

        #region Methods

        /// <summary>
        /// A flag telling whether the string is null comes first, so null reads back as null.
        /// </summary>
        public void AddString(string value)
        {
            writer.Write(value != null);

            if (value != null)
            {
                writer.Write(value);
            }
        }

        public void AddBoolean(bool value)
        {
            writer.Write(value);
        }

        public void AddEnum<T>(T value) where T : struct, Enum
        {
            writer.Write(Convert.ToInt64(value));
        }

        #endregion
    }

    /// <summary>
    /// Reads back, one after another, the data stores that a <see cref="BinarySerializationInfo"/>
    /// wrote into a stream.
    /// </summary>
    public class BinaryDeserializationInfo
    {
        #region Fields

        private readonly BinaryReader reader;

        #endregion

        #region Constructors

        public BinaryDeserializationInfo(Stream stream)
        {
            reader = new BinaryReader(stream, Encoding.UTF8, true);
        }

        #endregion

        #region Methods

        public DeserializationDataStore GetNextDataStore()
        {
            return new DeserializationDataStore(reader.ReadInt32(), reader);
        }

        #endregion
    }

    /// <summary>
    /// Reads one store's values in the order they were written.
    /// </summary>
    public class DeserializationDataStore
    {
        #region Fields

        private readonly BinaryReader reader;

        #endregion

        #region Constructors

        internal DeserializationDataStore(int version, BinaryReader reader)
        {
            Version = version;
            this.reader = reader;
        }

        #endregion

        #region Properties

        public int Version { get; }

        #endregion

        #region Methods

        public string GetString()
        {
            return reader.ReadBoolean() ? reader.ReadString() : null;
        }

        public bool GetBoolean()
        {
            return reader.ReadBoolean();
        }

        public T GetEnum<T>() where T : struct, Enum
        {
            return (T)Enum.ToObject(typeof(T), reader.ReadInt64());
        }

        #endregion
    }
}
