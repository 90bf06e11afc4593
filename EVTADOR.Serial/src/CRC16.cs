using System;

namespace EVTADOR.Serial
{
	/// <summary>
	/// 16-bit cyclic redundancy check (polynomial 0x8005, reflected as 0xA001, initial value 0).
	/// </summary>
	public static class CRC16
	{
		#region "public methods"

		/// <summary>
		/// Calculates the CRC of all bytes of the data.
		/// </summary>
		public static UInt16 CalcCRC(Byte[] data)
		{
			UInt16 crc = 0;

			foreach (Byte b in data)
			{
				crc ^= b;
				for (Int32 bit = 0; bit < 8; bit++)
				{
					if ((crc & 0x0001) != 0)
					{
						crc = (UInt16)((crc >> 1) ^ 0xA001);
					}
					else
					{
						crc = (UInt16)(crc >> 1);
					}
				}
			}

			return crc;
		}

		#endregion
	}
}
