/*
 * Wraps a byte array in a MemoryStream for reading; disposing the reader disposes the stream.
 */
using System;
using System.IO;

namespace UNetPkg
{
	// 字节流读取
	public class ByteStreamReader : IDisposable
	{
		private MemoryStream mStream;

		public ByteStreamReader(byte[] data)
		{
			mStream = new MemoryStream(data);
		}

		public Stream BaseStream
		{
			get { return mStream; }
		}

		public void Dispose()
		{
			mStream.Dispose();
		}
	}
}
