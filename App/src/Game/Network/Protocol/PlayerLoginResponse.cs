/*
 * Holds a login reply as a protobuf-net message. Each property is bound to a fixed field number
 * from 1 to 34 and is serialized by that number, not by where it sits in the class. Members come
 * in three kinds: required values in plain fields, optional values in nullable fields or nullable
 * strings with paired Has and Clear methods, and the repeated server list. Optional getters fall
 * back to an empty string, zero or false when nothing is stored, so the Has methods are the only
 * way to tell an absent field from one holding that default. Field numbers the class does not
 * declare are kept in the extension object, so they can be carried through a read and a later
 * write.
 */
using global::System;
using global::System.Collections.Generic;
using global::ProtoBuf;

namespace Game.Network.Protocol
{
    /// <summary>
    /// protobuf-net serializes only members that carry ProtoMember, so a new property needs its own
    /// attribute with an unused number. Numbers 1 through 34 are all taken here, and changing an
    /// existing one breaks agreement with whatever reads or writes the other end.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    internal class PlayerLoginResponse : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Starts null and is created only on demand through GetExtensionObject. It stores incoming
        /// fields whose numbers match no ProtoMember in this class.
        /// </summary>
        private global::ProtoBuf.IExtension _extensionObject;
        /// <summary>
        /// Required members like this one use plain fields with no unset state: a new instance
        /// reads 0, false or null until a value is assigned.
        /// </summary>
        private uint _id;
        private long _gold;
        private string _nickname;
        private bool _isFirstLogin;
        /// <summary>
        /// Created once with the instance and never replaced, since Servers has no setter.
        /// Deserialization adds entries to this list, so reading into an instance that already
        /// holds servers keeps the old entries, and the new ones are added after them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ServerInfo> _servers = new global::System.Collections.Generic.List<ServerInfo>();
        private long _diamonds;
        private bool _autoReconnect;
        private string _endpoint;
        private string _token;
        private string _icon;
        /// <summary>
        /// Optional numeric and boolean fields such as this one are nullable so that null can mean
        /// the field was never set or received. A plain uint could not express this, because 0
        /// would be ambiguous.
        /// </summary>
        private uint? _gender;
        private string _name;
        private string _signature;
        private IProfileData _profile;
        private string _settings;
        private bool? _online;
        private bool? _premium;
        private string _club;
        private int _level;
        private string _bio;
        private string _locale;
        private string _region;
        private int? _rank;
        private int? _experience;
        private int? _wins;
        private int? _losses;
        private bool? _subscribed;
        private string _greeting;
        private string _note;
        private bool? _active;
        private string _account;
        private int? _coins;
        private int? _score;
        private bool _locked;

        /// <summary>
        /// Implements IExtensible for protobuf-net, which calls it to store or fetch unknown
        /// fields. With createIfMissing false and no extension object yet, it returns null instead
        /// of allocating one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref _extensionObject, createIfMissing);
        }

        /// <summary>
        /// IsRequired makes protobuf-net write this value even when it is 0, so field 1 is always
        /// present in the output. The same holds for every other member marked IsRequired below.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true)]
        public uint Id
        {
            // NoInlining stops the JIT from inlining this accessor into its callers, so each get
            // and set stays a separate method call. Every accessor and method in the class carries
            // the same attribute.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _id; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _id = value; }
        }
        /// <summary>
        /// Name only sets the field name used in a schema. The binary form carries the number 6, so
        /// renaming the property or the Name string leaves the bytes unchanged.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(6, Name = @"gold", IsRequired = true)]
        public long Gold
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _gold; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _gold = value; }
        }
        /// <summary>
        /// Required, but the getter has no fallback, so Nickname returns null on a new instance
        /// until a value is set or read.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = true)]
        public string Nickname
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _nickname; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _nickname = value; }
        }
        /// <summary>
        /// Because the field is a plain bool, false cannot be told apart from never having been
        /// received.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = true)]
        public bool IsFirstLogin
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _isFirstLogin; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _isFirstLogin = value; }
        }
        /// <summary>
        /// Repeated field 12 without IsRequired. An empty list adds nothing to the output, and a
        /// reader sees it as an empty list.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(12, Name = @"servers")]
        public global::System.Collections.Generic.List<ServerInfo> Servers
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _servers; }
        }

        /// <summary>
        /// The schema name is the singular diamond while the property is Diamonds. Only the number
        /// 13 appears in the binary form.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(13, Name = @"diamond", IsRequired = true)]
        public long Diamonds
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _diamonds; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _diamonds = value; }
        }
        /// <summary>
        /// A plain bool without IsRequired, so unlike the nullable booleans below it has no Has
        /// method. A false value cannot be distinguished from an absent field.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(10, Name = @"reconnect")]
        public bool AutoReconnect
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _autoReconnect; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _autoReconnect = value; }
        }
        /// <summary>
        /// DefaultValue("") tells protobuf-net that the empty string is this member's default,
        /// which matches what the getter returns when _endpoint is null.
        /// </summary>
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMemberAttribute(11)]
        public string Endpoint
        {
            // Falls back to "" so callers never see null. For example, after ClearEndpoint the
            // getter returns "" and HasEndpoint returns false.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _endpoint ?? ""; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _endpoint = value; }
        }
        /// <summary>
        /// Tests the backing field rather than the property, because the property never yields
        /// null. Assigning Endpoint = "" makes this true, even though the getter then reads the
        /// same as when unset.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasEndpoint() { return _endpoint != null; }
        /// <summary>
        /// Returns the field to the unset state; assigning null through the setter has the same
        /// effect.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearEndpoint() { _endpoint = null; }

        /// <summary>
        /// Follows the same string pattern as Endpoint: the getter falls back to "", HasToken
        /// checks the backing field for null, and ClearToken restores the unset state. The order of
        /// the two attributes has no effect.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(7, Name = @"token")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Token
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _token ?? ""; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _token = value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasToken() { return _token != null; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearToken() { _token = null; }

        /// <summary>
        /// Field 2 is declared after fields 11 and 7. Its place in the class does not matter; only
        /// the number ties this property to the bytes.
        /// </summary>
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMemberAttribute(2, Name = @"icon")]
        public string Icon
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _icon ?? ""; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _icon = value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasIcon() { return _icon != null; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearIcon() { _icon = null; }

        /// <summary>
        /// The getter yields 0 when _gender is null, so Gender == 0 alone does not show whether the
        /// field was received. HasGender answers that.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, Name = @"gender")]
        public uint Gender
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _gender ?? default(uint); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _gender = value; }
        }
        /// <summary>
        /// For example, on a new instance HasGender is false and Gender is 0. After Gender = 0 it
        /// becomes true with the same reading, and after ClearGender it is false again.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasGender() { return _gender.HasValue; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearGender() { _gender = null; }

        /// <summary>
        /// Another optional string in the Endpoint pattern: Has and Clear work on the nullable
        /// backing field, and the getter falls back to "".
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, Name = @"name")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _name ?? ""; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _name = value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasName() { return _name != null; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearName() { _name = null; }

        /// <summary>
        /// Field 5, with schema name signature; it is also an optional string that reads "" when
        /// unset.
        /// </summary>
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMemberAttribute(5, Name = @"signature")]
        public string Signature
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _signature ?? ""; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _signature = value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasSignature() { return _signature != null; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearSignature() { _signature = null; }

        /// <summary>
        /// A reference-typed member with no fallback and no Has method. The getter returns null
        /// whenever nothing was set or received, so callers must check for null before use.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(14)]
        public IProfileData Profile
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _profile; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _profile = value; }
        }

        /// <summary>
        /// Settings follows the same optional-string pattern, so an empty string and an absent
        /// field read identically through the getter.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(15, Name = @"settings")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Settings
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _settings ?? ""; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _settings = value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasSettings() { return _settings != null; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearSettings() { _settings = null; }

        /// <summary>
        /// An optional bool kept as bool?, which gives three states: unset (null, reads false),
        /// false and true. HasOnline separates the unset state from an explicit false.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(16)]
        public bool Online
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _online ?? false; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _online = value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasOnline() { return _online.HasValue; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearOnline() { _online = null; }

        /// <summary>
        /// Uses the same three-state pattern as Online, so Premium reads false both when set false
        /// and when absent.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(17)]
        public bool Premium
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _premium ?? false; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _premium = value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasPremium() { return _premium.HasValue; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearPremium() { _premium = null; }

        [global::ProtoBuf.ProtoMemberAttribute(18, Name = @"club")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Club
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _club ?? ""; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _club = value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasClub() { return _club != null; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearClub() { _club = null; }

        /// <summary>
        /// A required int with a plain backing field, so 0 is both the initial value and a
        /// legitimate level. Because of IsRequired, it is written in every message.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(19, IsRequired = true)]
        public int Level
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _level; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _level = value; }
        }
        /// <summary>
        /// Bio, Locale and Region repeat the optional-string pattern with field numbers 20, 21 and
        /// 22; each getter returns "" when unset.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(20)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Bio
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _bio ?? ""; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _bio = value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasBio() { return _bio != null; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearBio() { _bio = null; }

        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMemberAttribute(21)]
        public string Locale
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _locale ?? ""; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _locale = value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasLocale() { return _locale != null; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearLocale() { _locale = null; }

        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMemberAttribute(22)]
        public string Region
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _region ?? ""; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _region = value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasRegion() { return _region != null; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearRegion() { _region = null; }

        /// <summary>
        /// An optional int: the getter reads 0 when _rank is null, so a rank of 0 and a missing
        /// rank differ only through HasRank.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(23)]
        public int Rank
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _rank ?? default(int); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _rank = value; }
        }
        /// <summary>
        /// Checks the backing field directly. Rank = 0 makes this true, and ClearRank makes it
        /// false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasRank() { return _rank.HasValue; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearRank() { _rank = null; }

        /// <summary>
        /// Experience, Wins and Losses (fields 24 to 26) use the same nullable-int pattern as Rank.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(24)]
        public int Experience
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _experience ?? default(int); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _experience = value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasExperience() { return _experience.HasValue; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearExperience() { _experience = null; }

        [global::ProtoBuf.ProtoMemberAttribute(25)]
        public int Wins
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _wins ?? default(int); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _wins = value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasWins() { return _wins.HasValue; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearWins() { _wins = null; }

        [global::ProtoBuf.ProtoMemberAttribute(26)]
        public int Losses
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _losses ?? default(int); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _losses = value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasLosses() { return _losses.HasValue; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearLosses() { _losses = null; }

        /// <summary>
        /// Uses the same three-state bool pattern as Online; HasSubscribed reports whether a value
        /// is stored at all.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(27)]
        public bool Subscribed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _subscribed ?? false; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _subscribed = value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasSubscribed() { return _subscribed.HasValue; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearSubscribed() { _subscribed = null; }

        /// <summary>
        /// Greeting and Note are optional strings like Endpoint; they fall back to "" when unset.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(28)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Greeting
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _greeting ?? ""; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _greeting = value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasGreeting() { return _greeting != null; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearGreeting() { _greeting = null; }

        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMemberAttribute(29)]
        public string Note
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _note ?? ""; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _note = value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasNote() { return _note != null; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearNote() { _note = null; }

        /// <summary>
        /// Uses the same three-state bool pattern as Online, so Active reads false both when set
        /// false and when absent.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(30)]
        public bool Active
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _active ?? false; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _active = value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasActive() { return _active.HasValue; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearActive() { _active = null; }

        /// <summary>
        /// A required string like Nickname: there is no "" fallback, so the getter can return null.
        /// Its schema name is account and its number is 31.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(31, Name = @"account", IsRequired = true)]
        public string Account
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _account; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _account = value; }
        }
        /// <summary>
        /// A nullable int like Rank. Coins and Score both read 0 when unset and rely on HasCoins
        /// and HasScore to report presence.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(32)]
        public int Coins
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _coins ?? default(int); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _coins = value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasCoins() { return _coins.HasValue; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearCoins() { _coins = null; }

        /// <summary>
        /// Field 33 uses the Coins pattern; ClearScore returns it to the unset state, where the
        /// getter reads 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(33)]
        public int Score
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _score ?? default(int); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _score = value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool HasScore() { return _score.HasValue; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearScore() { _score = null; }

        /// <summary>
        /// The highest field number in use is 34, so a new member needs an unused number such as
        /// 35. This is a required plain bool, so false is written explicitly and there is no unset
        /// state.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(34, IsRequired = true)]
        public bool Locked
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _locked; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _locked = value; }
        }
    }
}
