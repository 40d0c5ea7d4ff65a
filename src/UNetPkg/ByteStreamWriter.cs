/*
 * Appends bytes to one MemoryStream in call order, with no length prefix or separator between
 * writes.
 */
using System;
using System.IO;
using System.Text;

namespace UNetPkg
{
	// 字节流写入
	public class ByteStreamWriter : IDisposable
	{
		private MemoryStream mStream = new MemoryStream();

		public void WriteUTF8(string str)
		{
			// Encoding.UTF8.GetBytes writes no byte order mark and throws on a null string.
			WriteBytes(Encoding.UTF8.GetBytes(str));
		}

		public void WriteBytes(byte[] data)
		{
			mStream.Write(data, 0, data.Length);
		}

		// The bytes written so far, exactly.
		public byte[] GetBuffer()
		{
			return mStream.ToArray();
		}

		public void Dispose()
		{
			mStream.Dispose();
		}
	}
}
