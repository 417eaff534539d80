using Xunit;

public class G3CodecTests
{
	[Fact]
	public void DecodeGivesBackWhatEncodeMade()
	{
		var lCodec = new G3Codec(0x12345678);
		const string lParams = "time:1700000000000;shopid:ラーメン屋;count:3";
		string lEncoded = lCodec.Encode(lParams);
		Assert.NotEqual(lParams, lEncoded);
		Assert.Equal(lParams, lCodec.Decode(lEncoded));
	}
}
