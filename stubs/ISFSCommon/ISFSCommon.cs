// Working replacement for the maker's ISFSCommon library, which cannot be had: only the members
// that LARS_Extender calls, the CRC-32 stream behind its checksum check and its logger.
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Hashing;

namespace ISFSCommon
{
	/// <summary>
	/// A stream over another one; every byte read or written through it goes into a CRC-32.
	/// Closing it closes the inner stream.
	/// </summary>
	public class CrcStream : Stream
	{
		private readonly Stream inner;
		private readonly Crc32 crc = new Crc32();

		public CrcStream(Stream stream)
		{
			inner = stream;
		}

		/// <summary>The CRC-32 of the bytes passed through so far.</summary>
		public uint ReadCrc
		{
			get { return crc.GetCurrentHashAsUInt32(); }
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			int read = inner.Read(buffer, offset, count);
			crc.Append(new ReadOnlySpan<byte>(buffer, offset, read));
			return read;
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			crc.Append(new ReadOnlySpan<byte>(buffer, offset, count));
			inner.Write(buffer, offset, count);
		}

		public override bool CanRead { get { return inner.CanRead; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return inner.CanWrite; } }
		public override long Length { get { return inner.Length; } }
		public override long Position
		{
			get { return inner.Position; }
			set { throw new NotSupportedException(); }
		}
		public override void Flush() { inner.Flush(); }
		public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
		public override void SetLength(long value) { throw new NotSupportedException(); }

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				inner.Dispose();
			base.Dispose(disposing);
		}
	}

	public interface ILogger
	{
		void Debug(string message);
		void Warn(string message);
		void Error(string message);
	}

	public static class LogManager
	{
		public static ILogger GetLogger(Type type)
		{
			return new TraceLogger(type.Name);
		}

		/// <summary>Sends each message through System.Diagnostics.Trace with its level and the type's name.</summary>
		private class TraceLogger : ILogger
		{
			private readonly string name;

			public TraceLogger(string name)
			{
				this.name = name;
			}

			public void Debug(string message) { Trace.WriteLine(message, "DEBUG " + name); }
			public void Warn(string message) { Trace.WriteLine(message, "WARN " + name); }
			public void Error(string message) { Trace.WriteLine(message, "ERROR " + name); }
		}
	}
}
