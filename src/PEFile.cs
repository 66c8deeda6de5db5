using System;
using System.IO;

namespace Portable_Executable
{
	/// <summary>
	/// The optional header fields that the form reads.
	/// </summary>
	public class IMAGE_OPTIONAL_HEADER32
	{
		public uint AddressOfEntryPoint = 0;
	}

	/// <summary>
	/// A Portable Executable file read whole into memory, with its headers and section table
	/// parsed so that RVAs can be turned into file offsets.
	/// </summary>
	public class PEFile
	{
		public byte[] FileBuffer = null;
		public uint PESize = 0;
		private IMAGE_OPTIONAL_HEADER32 OptHeader = null;
		private uint SizeOfHeaders = 0;
		// One row per section: VirtualAddress, SizeOfRawData, PointerToRawData.
		private uint[,] Sections = null;

		/// <summary>
		/// Reads the file and parses the MZ header, e_lfanew, the "PE\0\0" signature, the file
		/// header, the optional header and the section table. Returns false, without throwing,
		/// for a file that can't be read or is not a PE image.
		/// </summary>
		public bool LoadPE(string FileName)
		{
			try
			{
				byte[] buf = File.ReadAllBytes(FileName);
				if (buf.Length < 64 || buf[0] != 'M' || buf[1] != 'Z')
					return false;
				uint pe = BitConverter.ToUInt32(buf, 60);
				if (pe > buf.Length - 24 || BitConverter.ToUInt32(buf, (int)pe) != 0x00004550)
					return false;
				int nsections = BitConverter.ToUInt16(buf, (int)pe + 6);
				int optsize = BitConverter.ToUInt16(buf, (int)pe + 20);
				int opt = (int)pe + 24;
				int sectable = opt + optsize;
				if (optsize < 64 || sectable + nsections * 40 > buf.Length)
					return false;
				// AddressOfEntryPoint and SizeOfHeaders stand at the same place in PE32 and PE32+.
				IMAGE_OPTIONAL_HEADER32 oh = new IMAGE_OPTIONAL_HEADER32();
				oh.AddressOfEntryPoint = BitConverter.ToUInt32(buf, opt + 16);
				this.SizeOfHeaders = BitConverter.ToUInt32(buf, opt + 60);
				this.Sections = new uint[nsections, 3];
				for (int i=0;i<nsections;i++)
				{
					int sh = sectable + i * 40;
					this.Sections[i, 0] = BitConverter.ToUInt32(buf, sh + 12);
					this.Sections[i, 1] = BitConverter.ToUInt32(buf, sh + 16);
					this.Sections[i, 2] = BitConverter.ToUInt32(buf, sh + 20);
				}
				this.OptHeader = oh;
				this.FileBuffer = buf;
				this.PESize = (uint)buf.Length;
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public IMAGE_OPTIONAL_HEADER32 OptionalHeader32()
		{
			return this.OptHeader;
		}

		/// <summary>
		/// Returns the file offset that holds the byte at Rva: the RVA itself inside the headers,
		/// PointerToRawData + (Rva - VirtualAddress) inside a section's raw data, and 0 where no
		/// byte of the file holds it.
		/// </summary>
		public uint RvaToOffset(uint Rva)
		{
			ulong offset = 0;
			if (Rva < this.SizeOfHeaders)
			{
				offset = Rva;
			}
			else
			{
				for (int i=0;i<this.Sections.GetLength(0);i++)
				{
					if (Rva >= this.Sections[i, 0] && Rva - this.Sections[i, 0] < this.Sections[i, 1])
					{
						offset = (ulong)this.Sections[i, 2] + (Rva - this.Sections[i, 0]);
						break;
					}
				}
			}
			if (offset >= this.PESize)
				return 0;
			return (uint)offset;
		}
	}
}
