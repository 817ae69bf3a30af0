/*
 * Holds one game mode's display data. The type, icon and color are serialized fields set in the
 * inspector, while price, lock state and product ID are plain private fields that Unity does not
 * serialize and that are filled at runtime.
 */
using UnityEngine;

namespace Multiplayer
{
[System.Serializable]
public class UIGameModeInfo
{
		[SerializeField]MultiplayerMatchType gameModeType;
	[SerializeField]string iconSpriteName;
	[SerializeField]string iconAtlasName;
	[SerializeField]Color modeColor;
	float price=0;
	bool isLock=false;
	string productID=string.Empty;
		public string Title {
			get {
				// Builds the localization key from the enum's int value. For example, a mode whose
				// value is 2 reads "GameModePrefix2".
				return  LanguageLabelManager.Instance().GetText("GameModePrefix"+(int)gameModeType);
			}
		}
		public string IconSpriteName{
			get{ return iconSpriteName;}
		}
		public string IconAtlasName{
			get{ return iconAtlasName;}
		}
		public MultiplayerMatchType GameModeType{
			get { return gameModeType;}
		}
		public float Price {
			get {
				return price;
			}
			set {
				price = value;
			}
		}
		
		public string ProductID {
				get {
						return productID;
				}
				set {
						productID = value;
				}
		}
		public Color ModeColor {
				get {
						return modeColor;
				}
				set {
						modeColor = value;
				}
		}
		
		public bool IsLock {
				get {
						return isLock;
				}
				set {
						isLock = value;
				}
		}
		
		~UIGameModeInfo()
		{
			iconSpriteName=null;
			iconAtlasName=null;
		}
}
}
