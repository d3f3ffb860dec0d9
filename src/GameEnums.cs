/// <summary>
/// PC key actions. OptionData saves each as "PCKeyboard" + name and loops 0..LAST; the PC option
/// screen shows the first 26 in this order (its labels are indexed by the value).
/// </summary>
public enum PCKeyboard
{
	FrontMove, BackMove, LeftMove, RightMove, Crouch, RunWalk, Jump, Fire, Reload,
	MainWeapon, SubWeapon, MeleeWeapon, ThrowWeapon, ZoomInOut, PrevWeapon, ScoreBoard, Option, Chatting,
	NormalSensiUp, NormalSensiDn, MicroSensiUp, MicroSensiDn, SniperSensiUp, SniperSensiDn,
	ChangeWeaponInDeath, ChangeItemInDeath,
	LAST,
}

/// <summary>
/// Peer-to-peer status kinds, sent as a byte. The application focus change is sent as
/// GAME_APPLICATION_FOCUS and handled by the receiver as Focus, so both share one value.
/// </summary>
public enum P2PMessage : byte
{
	LowerAnim, Jump, Hit, Health, PreFire, Fire, Cut, Throw, Reload, DoneReload, Focus, ZoomIn,
	GAME_APPLICATION_FOCUS = Focus,
}

/// <summary>
/// Chat kinds; the tab values are the toggle indices of ChattingTopRight (1 world, 2 blocked-user
/// management - kept disabled there, 3 room, 4 whisper). All is the merged list of every chat:
/// ChatManager keeps it under LAST, and as it lies past the toggles the tab bar falls back to
/// toggle 0, the "All" toggle. Clan is never selected (it only shows "in progress"); SystemItem
/// only marks system lines.
/// </summary>
public enum ChatTab
{
	SystemItem, Channel, Manage, Room, Whisper, Clan,
	LAST,
	All = LAST,
}

public enum DailyState
{
	Locked, Open, Gained,
	LAST,
}

/// <summary>
/// Detail popup modes; the value indexes the popups' m_ModeObjs. The list items pass the button
/// names, which stand for the mode the popup shows in the same case (0 = buy, 2 = not extendable,
/// 3 = inventory), so they share those values.
/// </summary>
public enum DetailPopupType
{
	BuyMode = 0, SaleMode = 1, NotExtendMode = 2, InvenMode = 3, InfiItemMode = 4, InfiCountMode = 5,
	ButtonP0 = BuyMode, ButtonP2 = NotExtendMode, ButtonP3 = InvenMode,
	NONE = BuyMode, USE = NotExtendMode, UPDATE = InvenMode,
}

/// <summary>
/// Weapon slot order of a character: 0 main, 1 sub, 2 melee, 3 throw. The upper-case names are the
/// same slots; COUNT and LAST are the slot count (LAST also means "no slot").
/// </summary>
public enum EquipmentType
{
	Primary = 0, Secondary = 1, Melee = 2, Throw = 3,
	COUNT = 4, LAST = COUNT,
	PRIMARY = Primary, MELEE = Melee, THROW = Throw,
}

/// <summary>
/// Game modes in the order of ShareType.E_MATCH_TYPE (without E_NONE); GlobalValue matches the
/// first four names against the map table's ModeType text.
/// </summary>
public enum GameType
{
	Single, DeathMatch, RoundMatch, ZombieAttack,
	LAST,
}

/// <summary>
/// Teams as the server numbers them (byTeam): 0 red, 1 blue. Other spellings name the same teams.
/// </summary>
public enum TeamType
{
	red = 0, blue = 1,
	LAST = 2,
	RED = red, ET_RED = red, ET_BLUE = blue,
}

/// <summary>
/// Room kinds, sent to the server as byType (the room list treats 1 as the open rooms).
/// </summary>
public enum RoomType
{
	Private = 0, Public = 1, Practice = 2,
}

/// <summary>
/// UI languages. The names are the column names of the Language table; LAST means "not chosen".
/// </summary>
public enum LanguageType
{
	ko, en,
	LAST,
}

/// <summary>
/// Names a language by its LanguageType, so it compares directly with GetLanguageType().
/// </summary>
public static class ETranslatedLanguage
{
	public const LanguageType E_KOREA = LanguageType.ko;
}

/// <summary>
/// Mail box tabs, equal to the server's byMailGroupType (1 gift, 2 item).
/// </summary>
public enum MailGroupType : byte
{
	GiftTab = 1, ItemTab = 2,
}

/// <summary>
/// Cost kinds of a shop item (server byCostItemType): the same numbers as the reward item types
/// 1 coin, 2 dia, 3 dollar, 4 won.
/// </summary>
public enum ShopCostType
{
	Coin = 1, Dia = 2, Dollor = 3, Won = 4,
}

/// <summary>
/// Shop categories (server byCategory and the item table's ShopG column, whose rows use these
/// numbers: 0 character, 1 weapon, 2 throwable, 3 item, 4 coin, 6 gacha).
/// </summary>
public enum ShopDBCategory
{
	Character = 0, Weapon = 1, Throw = 2, Item = 3, Coin = 4, Dia = 5, Gacha = 6,
}

/// <summary>
/// Weapon kinds; the names are the WeaponPV table's Type text (compared case-insensitively for
/// the nine values below LAST).
/// </summary>
public enum WeaponType
{
	assult, pistol, sniper, melee, grenade, shotgun, autosniper, crossbow, autoshotgun,
	LAST,
}

/// <summary>
/// Weapon stat rows of the weapon detail popup, in label order.
/// </summary>
public enum WeaponStatusUI
{
	Damage, Accuracy, FireSpeed, Recoil, Weight, MaxAmmo,
}

/// <summary>
/// Item table G1 values: 4 character, 5 main, 6 sub, 7 melee weapon, 8 item, 9 throwable.
/// </summary>
public enum ItemGroupOne : byte
{
	Character = 4, WeaponMain = 5, WeaponSub = 6, WeaponMelee = 7, Item = 8, WeaponThrow = 9,
}

/// <summary>
/// The same G1 values under the names the reward lists use.
/// </summary>
public enum ItemGroup1 : byte
{
	GameCharacter = 4, SpecialItem = 9,
}

/// <summary>
/// G1 value of throwable items.
/// </summary>
public enum EItemScope
{
	THROW = 9,
}

/// <summary>
/// Aiming side toggles of the custom control options, by index.
/// </summary>
public enum EAimingScreen
{
	left, right,
}

/// <summary>
/// Lobby side menu buttons, by toggle index.
/// </summary>
public enum LOBBY_BTN
{
	HOME,
}

public static class Define
{
	/// <summary>
	/// Folder of the UI prefabs in the "Patch" asset bundles.
	/// </summary>
	public const string AB_UI_FOLDER = "/UI/";
}

public static class ItemDefine
{
	/// <summary>
	/// Reward item types sent by the server (byItemType): 1 coin, 2 dia, 5 item, 6 quest dia.
	/// </summary>
	public enum enItemType : byte
	{
		Coin = 1, Dia = 2, Item = 5, UserQuestDia = 6,
	}
}

public static class MailBoxDefine
{
	/// <summary>
	/// Mail contents (byMailType). Daily check mails carry hours, the others days.
	/// </summary>
	public enum enMailType : byte
	{
		DailyCheck = 1, Advertisement = 2,
	}
}
