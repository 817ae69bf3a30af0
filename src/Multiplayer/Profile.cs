/*
 * Wraps a ServerProfile, a player's membership in a match, and keeps a ProfileData for its extra
 * data. Init creates the ProfileData once, and DecodeObject re-imports it from the server record.
 * EncodeObject stamps the buffer version onto the data buffer. Name and surname are stored as
 * named fields on the profile data rather than in the buffer.
 */
using UnityEngine;
using Multiplayer;

namespace Multiplayer
{
  public class Profile : LocalDeepObject<ServerProfile> {
    #region BEGIN CONSTRUCTOR
    public Profile() :
      this(new ServerProfile("invalid-id")) {
    }

    /// <summary>
    /// Copies the player's facebook fields into a new server profile with a fixed id string.
    /// </summary>
    public Profile(Player player)
      : this(new ServerProfile("invalid-id",
        player.facebookId,
        player.facebookName,
        player.facebookPicUrl)) {
    }

    public Profile(ServerProfile serverProfile)
      : base(serverProfile) {
        // Assigned after the base constructor has run; EncodeObject writes this value into the
        // buffer.
        _bufferVersion = 1;
    }

    private ProfileData _profileData;
    private ServerProfile serverProfile { get { return this.serverObject; } set { this.serverObject = value; } }
    #endregion

    #region BEGIN SERVER SYNC
    /// <summary>
    /// DecodeObject, EncodeObject and the name accessors all use _profileData, so this must run
    /// first.
    /// </summary>
    protected override void Init(ServerProfile serverProfile) {
      _profileData = new ProfileData(serverProfile.profileData);
    }

    public override void DecodeObject() {
      _profileData.Import(this.serverProfile.profileData);
    }

    public static Profile Create(ServerProfile serverProfile) {
      return new Profile(serverProfile);
    }

    private byte _bufferVersion;

    /// <summary>
    /// Dereferences _profileData.buffer, which stays null until ProfileData.DecodeObject has built
    /// its reader.
    /// </summary>
    public override void EncodeObject() {
      _profileData.buffer.bufferVersion = _bufferVersion;
    }
    #endregion

    #region BEGIN PUBLIC ACCESOR
    public ServerProfileStatus status { get { return this.serverProfile.status; } }
    public bool freezed { get { return this.serverProfile.freezed; } }
    public string playerId { get { return this.serverProfile.playerId; } }
    public string facebookId { get { return this.serverProfile.facebookId; } }
    public string facebookName { get { return this.serverProfile.facebookName; } }
    public string facebookPicUrl { get { return this.serverProfile.facebookPicUrl; } }
    public string creationDate { get { return this.serverProfile.created; } }
    public string lastUpdatedDate { get { return this.serverProfile.updated; } }
    public ProfileDataBufferReader data { get { return _profileData.buffer; } }

    public int    level { get { return this.serverProfile.level; } set { this.serverProfile.level = value; } }
    public string name { get { return _profileData.name; } set { _profileData.name = value; } }
    public string surname { get { return _profileData.surname; } set { _profileData.surname = value; } }
    /// <summary>
    /// Joined with one space, so when both parts are empty the result is a single space.
    /// </summary>
    public string completeName { get { return _profileData.name + " " + _profileData.surname; } }
    #endregion
  } // Profile : LocalDeepObject

  /// <summary>
  /// DecodeObject rebuilds the version 1 reader over the current buffer each time. Name and surname
  /// are named fields on the server data, read with string.Empty passed as the fallback.
  /// </summary>
  public class ProfileData : LocalShallowObject<ServerBaseData> {
    private ProfileDataBufferReader _bufferReader;

    public ProfileData(ServerBaseData serverBaseData) : base(serverBaseData) {
    }

    public override void DecodeObject() {
      _bufferReader = new ProfileDataBufferReader_v1(this.serverObject.buffer);
    }

    public string name {
      get { return (string)this.serverObject.GetField("name", string.Empty); }
      set { this.serverObject.SetField("name", value); }
    }

    public string surname {
      get { return (string)this.serverObject.GetField("surname", string.Empty); }
      set { this.serverObject.SetField("surname", value); }
    }

    public ProfileDataBufferReader buffer { get { return _bufferReader; } }
  } // ProfileData : LocalShallowObject
}
