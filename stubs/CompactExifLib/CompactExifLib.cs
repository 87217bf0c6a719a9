// Stands in for CompactExifLib (not served) as the visual search's image preparation calls it: ExifData
// reads the Exif block (APP1) of a JPEG stream, GetTagValue reads a number tag of the primary image (IFD0),
// SetTagValue changes one in place, or adds it in a new Exif block when the JPEG has none, and Save writes
// the source JPEG with those changes. Adding a tag to an existing Exif block throws ExifException.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CompactExifLib
{
    public enum ExifTag
    {
        Orientation = 0x0112
    }

    public enum ExifTagType
    {
        UShort = 3,
        ULong = 4
    }

    public class ExifException : Exception
    {
        public ExifException(string message) : base(message)
        {
        }
    }

    public class ExifData
    {
        private static readonly byte[] ExifHeader = Encoding.ASCII.GetBytes("Exif\0\0");
        private readonly byte[] _jpeg;
        private readonly bool _littleEndian = true;
        private readonly Dictionary<ushort, int> _entries = new Dictionary<ushort, int>();
        private readonly bool _hasExif;
        private readonly Dictionary<int, byte[]> _patches = new Dictionary<int, byte[]>();
        private readonly SortedDictionary<ushort, (ExifTagType Type, int Value)> _newTags = new SortedDictionary<ushort, (ExifTagType, int)>();

        public ExifData(Stream stream)
        {
            _jpeg = ReadAll(stream);
            if (_jpeg.Length < 4 || _jpeg[0] != 0xFF || _jpeg[1] != 0xD8)
            {
                throw new ExifException("The stream is not a JPEG image.");
            }

            // Walks the segments before the image data looking for the Exif APP1 segment.
            var position = 2;
            while (position + 4 <= _jpeg.Length && _jpeg[position] == 0xFF && _jpeg[position + 1] != 0xDA && _jpeg[position + 1] != 0xD9)
            {
                var length = (_jpeg[position + 2] << 8) | _jpeg[position + 3];
                if (_jpeg[position + 1] == 0xE1 && length >= 16 && _jpeg.AsSpan(position + 4, 6).SequenceEqual(ExifHeader))
                {
                    var tiff = position + 10;
                    _littleEndian = _jpeg[tiff] == (byte)'I';
                    var ifd0 = tiff + (int)ReadUInt32(tiff + 4);
                    var count = ReadUInt16(ifd0);
                    for (var i = 0; i < count; i++)
                    {
                        var entry = ifd0 + 2 + i * 12;
                        _entries[ReadUInt16(entry)] = entry;
                    }
                    _hasExif = true;
                    break;
                }
                position += 2 + length;
            }
        }

        public bool GetTagValue(ExifTag tag, out int value, int index = 0)
        {
            value = 0;
            if (!_entries.TryGetValue((ushort)tag, out var entry))
            {
                return false;
            }

            value = ReadUInt16(entry + 2) switch
            {
                (ushort)ExifTagType.UShort => ReadUInt16(entry + 8),
                (ushort)ExifTagType.ULong => (int)ReadUInt32(entry + 8),
                _ => throw new ExifException($"Tag {tag} is not a number.")
            };
            return true;
        }

        public bool SetTagValue(ExifTag tag, int value, ExifTagType type)
        {
            if (_entries.TryGetValue((ushort)tag, out var entry))
            {
                var bytes = new byte[10];
                Write(bytes, 0, (uint)type, 2);
                Write(bytes, 2, 1, 4);
                Write(bytes, 6, (uint)value, type == ExifTagType.UShort ? 2 : 4);
                _patches[entry + 2] = bytes;
            }
            else if (!_hasExif)
            {
                _newTags[(ushort)tag] = (type, value);
            }
            else
            {
                throw new ExifException($"Tag {tag} cannot be added to the image's Exif block.");
            }
            return true;
        }

        /// <summary>
        /// Writes the JPEG of <paramref name="source"/> (the image this data was read from) with the
        /// changed tags to <paramref name="destination"/>.
        /// </summary>
        public void Save(Stream source, Stream destination)
        {
            var jpeg = ReadAll(source);
            foreach (var patch in _patches)
            {
                patch.Value.CopyTo(jpeg, patch.Key);
            }

            destination.Write(jpeg, 0, 2);
            if (_newTags.Count > 0)
            {
                var block = NewExifBlock();
                destination.Write(new byte[] { 0xFF, 0xE1, (byte)((block.Length + 2) >> 8), (byte)(block.Length + 2) }, 0, 4);
                destination.Write(block, 0, block.Length);
            }
            destination.Write(jpeg, 2, jpeg.Length - 2);
        }

        private byte[] NewExifBlock()
        {
            // "Exif\0\0", a little-endian TIFF header, IFD0 with the new tags and no next IFD.
            var block = new byte[6 + 8 + 2 + _newTags.Count * 12 + 4];
            ExifHeader.CopyTo(block, 0);
            block[6] = block[7] = (byte)'I';
            block[8] = 42;
            block[10] = 8;
            block[14] = (byte)_newTags.Count;
            var entry = 16;
            foreach (var tag in _newTags)
            {
                WriteLittleEndian(block, entry, tag.Key, 2);
                WriteLittleEndian(block, entry + 2, (uint)tag.Value.Type, 2);
                WriteLittleEndian(block, entry + 4, 1, 4);
                WriteLittleEndian(block, entry + 8, (uint)tag.Value.Value, tag.Value.Type == ExifTagType.UShort ? 2 : 4);
                entry += 12;
            }
            return block;
        }

        private static byte[] ReadAll(Stream stream)
        {
            using var memory = new MemoryStream();
            stream.CopyTo(memory);
            return memory.ToArray();
        }

        private ushort ReadUInt16(int offset) => (ushort)Read(offset, 2);

        private uint ReadUInt32(int offset) => Read(offset, 4);

        private uint Read(int offset, int size)
        {
            uint value = 0;
            for (var i = 0; i < size; i++)
            {
                value |= (uint)_jpeg[offset + (_littleEndian ? i : size - 1 - i)] << (8 * i);
            }
            return value;
        }

        private void Write(byte[] bytes, int offset, uint value, int size)
        {
            for (var i = 0; i < size; i++)
            {
                bytes[offset + (_littleEndian ? i : size - 1 - i)] = (byte)(value >> (8 * i));
            }
        }

        private static void WriteLittleEndian(byte[] bytes, int offset, uint value, int size)
        {
            for (var i = 0; i < size; i++)
            {
                bytes[offset + i] = (byte)(value >> (8 * i));
            }
        }
    }
}
