/*
 * Round-trips RNDString through its byte form. GetBytes gives GetSize bytes, and SetBytes returns
 * the bytes it read and restores text and length. A buffer one byte short of the encoded data
 * throws ArgumentOutOfRangeException.
 */
using System;
using Xunit;

public class NetDataTests
{
	[Fact]
	public void StringWrittenToBytesReadsBack()
	{
		RNDString sent = new RNDString();
		sent.chars = "race 7";
		byte[] bytes = sent.GetBytes();
		Assert.Equal(sent.GetSize(), bytes.Length);

		RNDString read = new RNDString();
		Assert.Equal(bytes.Length, read.SetBytes(bytes, 0));
		Assert.Equal("race 7", read.chars);
		Assert.Equal(6, read.length);
	}

	[Fact]
	public void StringLongerThanItsDataIsRefused()
	{
		RNDString sent = new RNDString();
		sent.chars = "abc";
		byte[] bytes = sent.GetBytes();
		Array.Resize(ref bytes, bytes.Length - 1);
		Assert.Throws<ArgumentOutOfRangeException>(() => new RNDString().SetBytes(bytes, 0));
	}
}
