/// <summary>
/// A reversible text encoding keyed by a 32-bit value. The constructor derives eight swap indices
/// (alpha) and eight XOR bytes (beta) from the key's nibbles, and Encode and Decode both use them.
/// Encode turns each char into two bytes and appends a checksum, random filler and a pad count. It
/// then swaps positions and XORs each position in every 8-byte block, mapping each byte to one
/// char. Decode undoes these steps in reverse order per block and returns an empty string when the
/// checksum does not match.
/// </summary>
class G3Codec
{
	private uint alpha0, alpha1, alpha2, alpha3, alpha4, alpha5, alpha6, alpha7;
	private uint beta0, beta1, beta2, beta3, beta4, beta5, beta6, beta7;

	public G3Codec(uint iKey)
	{
		// lA to lH are the key's eight 4-bit digits, most significant first; key 0x12345678 gives
		// lA = 1 and lH = 8.
		uint lA = (iKey & 0xF0000000) >> 28;
		uint lB = (iKey & 0x0F000000) >> 24;
		uint lC = (iKey & 0x00F00000) >> 20;
		uint lD = (iKey & 0x000F0000) >> 16;
		uint lE = (iKey & 0x0000F000) >> 12;
		uint lF = (iKey & 0x00000F00) >> 8;
		uint lG = (iKey & 0x000000F0) >> 4;
		uint lH = (iKey & 0x0000000F);
		// Each alpha mixes two digits by XOR; Swap uses only the low 3 bits, so values 8 to 15 act
		// as 0 to 7.
		alpha0 = (lA ^ lC) & 0xF;
		alpha1 = (lA ^ lE) & 0xF;
		alpha2 = (lB ^ lD) & 0xF;
		alpha3 = (lB ^ lF) & 0xF;
		alpha4 = (lC ^ lE) & 0xF;
		alpha5 = (lC ^ lG) & 0xF;
		alpha6 = (lD ^ lF) & 0xF;
		alpha7 = (lD ^ lH) & 0xF;
		// beta0 to beta3 are the key's four bytes, and beta4 to beta7 pack the alpha values two
		// per byte; alpha0 = 2 and alpha1 = 4 give beta4 = 0x24.
		beta0 = (lA << 4 | lB) & 0xFF;
		beta1 = (lC << 4 | lD) & 0xFF;
		beta2 = (lE << 4 | lF) & 0xFF;
		beta3 = (lG << 4 | lH) & 0xFF;
		beta4 = (alpha0 << 4 | alpha1) & 0xFF;
		beta5 = (alpha2 << 4 | alpha3) & 0xFF;
		beta6 = (alpha4 << 4 | alpha5) & 0xFF;
		beta7 = (alpha6 << 4 | alpha7) & 0xFF;
	}

	private void Swap(uint[] iArray, uint i1, uint i2)
	{
		// Masking to 0 to 7 keeps the indices inside the 8-element block; equal indices leave the
		// block unchanged.
		i1 = i1 & 7;
		i2 = i2 & 7;
		uint lTemp = iArray[i1];
		iArray[i1] = iArray[i2];
		iArray[i2] = lTemp;
	}

	private string ToUTF16(uint iCode)
	{
		uint lUTF16 = 0;
		// Maps each byte value 0 to 255 to a distinct char: 0-7 to 40-47, 8-47 to 264-303, 48-111
		// unchanged, 112-247 to 368-503 and 248-255 to 112-119. So 5 becomes 45 and 200 becomes
		// 456.
		if (iCode >= 0 && iCode <= 7) { lUTF16 = iCode + 40; }
		if (iCode >= 8 && iCode <= 47) { lUTF16 = iCode + 256; }
		if (iCode >= 48 && iCode <= 111) { lUTF16 = iCode; }
		if (iCode >= 112 && iCode <= 247) { lUTF16 = iCode + 256; }
		if (iCode >= 248 && iCode <= 255) { lUTF16 = iCode - 136; }
		return System.Convert.ToChar(lUTF16).ToString();
	}

	private uint FromUTF16(uint iCode)
	{
		uint lG3Code = 0;
		// Inverse of ToUTF16 over its output ranges; any other char maps to 0.
		if (iCode >= 40 && iCode <= 47) { lG3Code = iCode - 40; }
		if (iCode >= 264 && iCode <= 303) { lG3Code = iCode - 256; }
		if (iCode >= 48 && iCode <= 111) { lG3Code = iCode; }
		if (iCode >= 368 && iCode <= 503) { lG3Code = iCode - 256; }
		if (iCode >= 112 && iCode <= 119) { lG3Code = iCode + 136; }
		return lG3Code;
	}

	public string Encode(string iStr)
	{
		string lEncodedStr = string.Empty;
		System.Collections.Generic.List<byte> lSrcData = new System.Collections.Generic.List<byte>();
		uint[] lCiphers = new uint[8];
		char[] lChars = iStr.ToCharArray();
		System.Random lRandom = new System.Random();
		uint lChecksum = 0;
		int lI;
		uint lC, lC1, lC2;
		// Each char yields its high byte and then its low byte, and the checksum is the 8-bit sum
		// of all these bytes; 'A' (0x0041) adds 0 and 65.
		for (lI = 0; lI < lChars.Length; ++lI)
		{
			lC = lChars[lI];
			lC1 = (lC & 0xFF00) >> 8;
			lC2 = (lC & 0xFF);
			lSrcData.Add((byte)lC1);
			lSrcData.Add((byte)lC2);
			lChecksum = (lChecksum + lC1 + lC2) & 0xFF;
		}
		lSrcData.Add((byte)lChecksum);
		// lRemainSpace is 1 to 8. "AB" gives 4 data bytes plus the checksum, 5 in all, so 3
		// remain, filled with 2 random bytes and the value 3. A count that is already a multiple
		// of 8 adds a whole block ending in 8.
		uint lRemainSpace = (uint)(8 - (lSrcData.Count % 8));
		for (lI = 0; lI < lRemainSpace - 1; ++lI)
		{
			lSrcData.Add((byte)(lRandom.Next() & 0xFF));
		}
		lSrcData.Add((byte)lRemainSpace);
		int lEightBytes = lSrcData.Count / 8;
		int lPointer = 0;
		for (int i = 0; i < lEightBytes; ++i)
		{
			for (int j = 0; j < 8; ++j)
			{
				lCiphers[j] = lSrcData[lPointer++];
			}
			// The swaps run before the XOR here, so Decode must XOR first and then undo the swaps
			// in reverse order.
			Swap(lCiphers, alpha0, alpha1);
			Swap(lCiphers, alpha2, alpha3);
			Swap(lCiphers, alpha4, alpha5);
			Swap(lCiphers, alpha6, alpha7);
			lCiphers[0] = lCiphers[0] ^ beta0;
			lCiphers[1] = lCiphers[1] ^ beta1;
			lCiphers[2] = lCiphers[2] ^ beta2;
			lCiphers[3] = lCiphers[3] ^ beta3;
			lCiphers[4] = lCiphers[4] ^ beta4;
			lCiphers[5] = lCiphers[5] ^ beta5;
			lCiphers[6] = lCiphers[6] ^ beta6;
			lCiphers[7] = lCiphers[7] ^ beta7;
			for (int j = 0; j < lCiphers.Length; ++j)
			{
				lEncodedStr += ToUTF16(lCiphers[j]);
			}
		}
		return lEncodedStr;
	}

	public string Decode(string iStr)
	{
		string lDecodedStr = string.Empty;
		uint lChecksumR = 0;
		uint lChecksumC = 0;
		uint[] lCiphers = new uint[8];
		char[] lChars = iStr.ToCharArray();
		// Chars beyond the last multiple of 8 are ignored.
		int lEightBytes = lChars.Length / 8;
		for (int i = 0; i < lEightBytes; ++i)
		{
			for (int j = 0; j < 8; ++j)
			{
				lCiphers[j] = FromUTF16(lChars[i * 8 + j]);
			}
			lCiphers[0] = lCiphers[0] ^ beta0;
			lCiphers[1] = lCiphers[1] ^ beta1;
			lCiphers[2] = lCiphers[2] ^ beta2;
			lCiphers[3] = lCiphers[3] ^ beta3;
			lCiphers[4] = lCiphers[4] ^ beta4;
			lCiphers[5] = lCiphers[5] ^ beta5;
			lCiphers[6] = lCiphers[6] ^ beta6;
			lCiphers[7] = lCiphers[7] ^ beta7;
			Swap(lCiphers, alpha6, alpha7);
			Swap(lCiphers, alpha4, alpha5);
			Swap(lCiphers, alpha2, alpha3);
			Swap(lCiphers, alpha0, alpha1);
			uint lLength = 8;
			uint lPadding;
			// Only the last block holds the pad count, in its final byte, with the checksum just
			// before the filler; a pad of 3 puts the checksum at index 4 and leaves data at
			// indices 0 to 3.
			if (i == lEightBytes - 1)
			{
				lPadding = lCiphers[7];
				lChecksumR = lCiphers[7 - lPadding];
				lLength = 7 - lPadding;
			}
			uint lTemp = 0;
			for (int j = 0; j < lLength; ++j)
			{
				// lTemp carries across blocks; every block before the last holds 8 bytes, an even
				// count, so byte pairs rebuild chars in high-low order.
				lChecksumC = (lChecksumC + lCiphers[j]) & 0xFF;
				if (j % 2 == 0)
				{
					lTemp = lCiphers[j];
				}
				else
				{
					lTemp = ((lTemp << 8) | lCiphers[j]);
					lDecodedStr += System.Convert.ToChar(lTemp);
				}
			}

		}
		// A checksum mismatch discards the whole result, so callers get an empty string rather
		// than partial text.
		if (lChecksumR != lChecksumC)
		{
			lDecodedStr = string.Empty;
		}
		return lDecodedStr;
	}

}
