/*
 * Wraps a ServerPlayer, a user known by facebook id, name and picture url, who can be invited to a
 * match; the setters write straight through to the server object.
 */
using Multiplayer;

namespace Multiplayer
{
  public class Player : LocalDeepObject<ServerPlayer> {
    #region BEGIN CONSTRUCTOR
    public Player(Player player)
      : this(player.Export()) {
    }

    /// <summary>
    /// Builds a player from facebook details alone, paired with a fixed id string.
    /// </summary>
    public Player(string facebookId, string facebookName, string facebookPicUrl)
      : base (new ServerPlayer("invalid-server-object-id", facebookId, facebookName, facebookPicUrl)) {
    }

    public Player(ServerPlayer serverPlayer)
      : base(serverPlayer) {
    }

    private ServerPlayer serverPlayer { get { return this.serverObject; } set { this.serverObject = value; } }

    public static Player Create(ServerPlayer serverPlayer) {
      return new Player(serverPlayer);
    }
    #endregion

    #region BEGIN PUBLIC ACCESOR
    public string facebookId { get { return this.serverPlayer.facebookId; } set { this.serverPlayer.facebookId = value; } }
    public string facebookName { get { return this.serverPlayer.facebookName; } set { this.serverPlayer.facebookName = value; } }
    public string facebookPicUrl { get { return this.serverPlayer.facebookPicUrl; } set { this.serverPlayer.facebookPicUrl = value; } }
    /// <summary>
    /// Read-only here; the value comes from the server object.
    /// </summary>
    public bool compliant { get { return this.serverPlayer.compliant; } }
    #endregion
  } // Player : LocalDeepObject
}
