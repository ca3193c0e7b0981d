/*
 * Shared enum types for boosts, prices, currencies, pickups, level objectives, collision triggers
 * and tutorial steps. Each one is marked Serializable and gives every member an explicit value, so
 * the stored integer stays tied to its name.
 */
using System;

/// <summary>
/// BoostPower, PickUpType, TutAnim, TutMsgAnim and TutScript all use 0 for None, so a
/// zero-initialized field of these types reads as None.
/// </summary>
[Serializable]
public enum BoostPower {
	None = 0,
	SoulBonus = 1,
	ScoreBonus = 2,
	ShieldBoost = 3,
	MagnetBoost = 4,
	InviRunBoost = 5,
	BoostRecharge = 6,
	SpeedDrop = 7,
}

[Serializable]
public enum CharacterPriceType {
	Souls = 0,
	Gems = 1,
	Promo = 2,
}

[Serializable]
public enum CoinSet {
	Free = 0,
	Obstacle = 1,
	AlwaysJump = 2,
}

[Serializable]
public enum ControlInput {
	Keyboard = 0,
	Tablet = 1,
	Gamepad = 2,
}

[Serializable]
public enum CurrencyType {
	Souls = 0,
	Gems = 1,
}

[Serializable]
public enum GSEventType {
	RunStarted = 0,
	SoulsCollected = 1,
	DistanceRunned = 2,
}

[Serializable]
public enum InAppType {
	Gems = 0,
	Souls = 1,
	Character = 2,
	Restore = 3,
	StartUp = 4,
}

[Serializable]
public enum LRevard {
	Magnet = 0,
	Shield = 1,
	SuperRun = 2,
	BoostBonus = 3,
	CoinLevel = 4,
	Multiplier = 5,
	Boost = 6,
	GemReward = 7,
}

[Serializable]
public enum LevelObjectiveType {
	GScore = 0,
	GDistance = 1,
	GSouls = 2,
	RScore = 3,
	RDistance = 4,
	RSouls = 5,
	SBoostSpendedSouls = 6,
	SCollectSoulShards = 7,
	GForm = 8,
	RForm = 9,
	NewCharacter = 10,
	Tut_1 = 11,
	Tut_2 = 12,
	Tut_3 = 13,
	ReachMountain = 14,
	ReachLava = 15,
	CollectPickUps = 16,
}

[Serializable]
public enum MenuOptionType {
	inApp = 0,
	func = 1,
}

[Serializable]
public enum PickUpMod {
	PickUpOnly = 0,
	PickUpAndCoins = 1,
}

[Serializable]
public enum PickUpType {
	None = 0,
	Magnet = 1,
	Shield = 2,
	SuperRun = 3,
	BoostBonus = 4,
}

[Serializable]
public enum TriggerType {
	Crush = 0,
	HardCrush = 1,
	Fall = 2,
	Slip = 3,
	Slide = 4,
	RailCrush = 5,
	BorderCrushL = 6,
	BorderCrushR = 7,
	BackCrush = 8,
	SlideThrow = 9,
}

[Serializable]
public enum TutAnim {
	None = 0,
	ArrowLtoR = 1,
	ArrowRtoL = 2,
	ArrowBtoU = 3,
	ArrowUtoB = 4,
	DeviceTilt = 5,
	FingerTap = 6,
}

[Serializable]
public enum TutMsgAnim {
	None = 0,
	ButtomToTop = 1,
	LeftToRight = 2,
	RightToLeft = 3,
	TopToButtom = 4,
}

[Serializable]
public enum TutScript {
	None = 0,
	CompleteTut1 = 1,
	CompleteTut2 = 2,
	CompleteTut3 = 3,
	Morph = 4,
	Pickup = 5,
	EndTutorial = 6,
}

[Serializable]
public enum lockPriceType {
	Souls = 0,
	Gems = 1,
	InApp = 2,
	Promo = 3,
}

[Serializable]
public enum skyboxChangeType {
	HeatSkybox = 0,
	IceSkybox = 1,
}
