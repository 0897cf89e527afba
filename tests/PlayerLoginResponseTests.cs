/*
 * Checks how PlayerLoginResponse reads and writes protobuf through protobuf-net. Write serializes
 * to bytes, and RoundTrip reads those bytes back into a new object. The tests pin down four
 * behaviours: set values survive a round trip, required fields are written even when they hold
 * defaults, optional fields set to their default read as absent, and Merge appends repeated
 * Servers.
 */
using System.IO;
using Game.Network.Protocol;
using ProtoBuf;
using Xunit;

public class PlayerLoginResponseTests
{
    private static byte[] Write(PlayerLoginResponse response)
    {
        using (var stream = new MemoryStream())
        {
            Serializer.Serialize(stream, response);
            return stream.ToArray();
        }
    }

    private static PlayerLoginResponse RoundTrip(PlayerLoginResponse response)
    {
        return Serializer.Deserialize<PlayerLoginResponse>(new MemoryStream(Write(response)));
    }

    [Fact]
    public void RequiredAndOptionalFieldsSurviveARoundTrip()
    {
        // 1L << 40 needs more than 32 bits, and Level -2 is negative, so both test how the varint
        // encoding handles range and sign.
        var response = new PlayerLoginResponse { Id = 7, Gold = 1L << 40, Nickname = "nick", IsFirstLogin = true, Diamonds = 3, Level = -2, Account = "acc", Locked = true, Endpoint = "host:1", Gender = 2, Online = true, Rank = 9 };
        response.Servers.Add(new ServerInfo());

        var read = RoundTrip(response);

        Assert.Equal((7u, 1L << 40, "nick", true, 3L, -2, "acc", true), (read.Id, read.Gold, read.Nickname, read.IsFirstLogin, read.Diamonds, read.Level, read.Account, read.Locked));
        Assert.Equal(("host:1", 2u, true, 9), (read.Endpoint, read.Gender, read.Online, read.Rank));
        Assert.True(read.HasEndpoint() && read.HasGender() && read.HasOnline() && read.HasRank());
        // Token, Coins and Premium were never set, so they must still read as absent.
        Assert.False(read.HasToken() || read.HasCoins() || read.HasPremium());
        Assert.Single(read.Servers);
    }

    [Fact]
    public void RequiredFieldsAreWrittenEvenWhenDefaultAndOptionalOnesOnlyWhenSet()
    {
        // Fields 1, 6, 9, 13, 19 and 34 as zero varints; nothing else.
        Assert.Equal(new byte[] { 0x08, 0, 0x30, 0, 0x48, 0, 0x68, 0, 0x98, 0x01, 0, 0x90, 0x02, 0 }, Write(new PlayerLoginResponse()));
    }

    [Fact]
    public void OptionalValuesEqualToTheirDefaultReadAsAbsentAfterwards()
    {
        var response = new PlayerLoginResponse { Endpoint = "", Rank = 0, Online = false };
        // Setting a field marks it present even when the value equals the default.
        Assert.True(response.HasEndpoint() && response.HasRank() && response.HasOnline());

        var read = RoundTrip(response);

        // The default values are not written, so after reading they are absent again.
        Assert.False(read.HasEndpoint() || read.HasRank() || read.HasOnline());
        Assert.Equal("", read.Endpoint);
    }

    [Fact]
    public void DecodedServersAreAppendedToTheOnesHeld()
    {
        var sent = new PlayerLoginResponse();
        sent.Servers.Add(new ServerInfo());
        sent.Servers.Add(new ServerInfo());
        var held = new PlayerLoginResponse();
        held.Servers.Add(new ServerInfo());

        // Merge adds the two decoded servers to the one already held: 1 + 2 = 3.
        Serializer.Merge(new MemoryStream(Write(sent)), held);

        Assert.Equal(3, held.Servers.Count);
    }
}
