/*
 * Table-driven CRC-32 over byte arrays using the reflected polynomial 0xEDB88320: the constructor
 * fills the 256-entry table, which ComputeChecksum then uses one byte at a time. The result is the
 * raw register cast to int, so an empty array gives -1.
 */
using System;
using System.Text;

namespace ImporterZdjec
{
	public class Crc32
	{
		private uint[] table;

		public int ComputeChecksum(byte[] bytes)
		{
			unchecked {
				uint crc = 0xffffffff;
				foreach (byte b in bytes) {
					byte index = (byte) ((crc & 0xff) ^ b);
					crc = (crc >> 8) ^ table[index];
				}
				return (int)crc;
			}
		}

		public byte[] ComputeChecksumBytes(byte[] bytes)
		{
			return BitConverter.GetBytes(ComputeChecksum(bytes));
		}

		public Crc32()
		{
			table = new uint[256];
			uint polynomial = 0xedb88320;
			unchecked {
				for (uint i = 0; i < table.Length; ++i) {
					uint c = i;
								for (int j = 8; j > 0; --j) {
									if ((c & 1) == 1) {
										c = (c >> 1) ^ polynomial;
									}
									else {
										c >>= 1;
									}
								}
					table[i] = c;
				}
			}
		}
	}
}
