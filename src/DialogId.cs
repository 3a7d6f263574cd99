/// <summary>
/// Numeric text identifiers with none as the zero default, grouped by thousands: 1001 to 1008, 2001
/// to 2051, 3001 to 3013, 4001 to 4021, single entries at 6001, 7001 and 8001, then 10001 and 10101
/// to 10111. Each group has no gaps, so a new entry takes the next free number in its range.
/// C4B_Content2 is 4021, after the Ending entries, rather than beside C4B_Content1. HintVO.dialogId
/// and ProductVO.itemName and itemDesc hold these values.
/// </summary>
public enum DialogId
{
    none = 0,

    menuTitle = 1001,
    newBtn = 1002,
    continueBtn = 1003,
    optionBtn = 1004,
    trophyBtn = 1005,
    creditBtn = 1006,
    confirmBtn = 1007,
    cancelBtn = 1008,

    newGameAlert = 2001,
    exitAlert = 2002,
    backMenuAlert = 2003,
    SignatureError = 2004,

    achievement_title_Hidden = 2005,
    achievement_desc_Hidden = 2006,
    paint_Clean_Alert = 2007,
    introContent = 2008,

    buyBtn_hint = 2009,
    tabGameBtn_hint = 2010,
    tabPropBtn_hint = 2011,
    freeViewBtn_hint = 2012,
    payViewBtn_hint = 2013,
    payedViewBtn_hint = 2014,
    noGame_hint = 2015,
    foundGame_hint = 2016,
    noMoneyAlert_hint = 2017,
    buyCoinSuccessAlert = 2018,
    getCoinSuccessAlert = 2019,

    unlockBtn_trail = 2020,
    cancelBtn_trail = 2021,
    trialAlert_trail = 2022,
    trialUnlockMsg = 2023,

    hintSkipBtn = 2024,
    hintSkipAlert = 2025,

    shopBuyBtn = 2026,
    priceWorthTag = 2027,

    productName_1 = 2028,
    productName_2 = 2029,
    productName_3 = 2030,
    productName_4 = 2031,
    productDesc_1 = 2032,
    productDesc_2 = 2033,
    productDesc_3 = 2034,
    productDesc_4 = 2035,

    payIsNotValidMsg = 2036,
    captureFailMsg = 2037,
    captureSuccessMsg = 2038,
    loginSuccessMsg = 2039,
    loginFailMsg = 2040,

    unlockAppName = 2041,
    unlockAppDesc = 2042,

    saveDataRestoreAlert = 2043,

    isQueryingProductMsg = 2044,
    queryProductFailMsg = 2045,

	loginUILoginDesc = 2046,

    saveDataRestoreOk = 2047,
    payFailMsg = 2048,
    shopTitle = 2049,

    payingTitle = 2050,
    payingContent = 2051,

    About_Art = 3001,
    About_Programmer = 3002,
    About_Animation = 3003,
    About_Design = 3004,
    About_Music = 3005,
    About_Audio = 3006,

    About_DesignTitle = 3007,
    About_AnimationTitle = 3008,

    About_Other1 = 3009,
    About_Other2 = 3010,
    About_Other3 = 3011,
    About_Other4 = 3012,
    About_Other5 = 3013,


    F0_1Content1 = 4001,
    F0_1Content2 = 4002,
    C4B_Content1 = 4003,
    TruthContent = 4004,
    H4B_Content1 = 4005,
    H4B_Content2 = 4006,
    H4B_Content3 = 4007,
    H4B_Content4 = 4008,
    H4B_Content5 = 4009,
    H4B_Content6 = 4010,
    H4B_Content7 = 4011,
    H4B_Content8 = 4012,
    H4B_Content9 = 4013,
    H4B_Content10 = 4014,
    E0A_Content1 = 4015,
    E0A_Content2 = 4016,
    E0A_Content3 = 4017,

    Ending_Content1 = 4018,
    Ending_Content2 = 4019,
    Ending_Content3 = 4020,
    C4B_Content2 = 4021,

    AchievementTitle = 6001,

    AchievementDesc = 7001,

    NPC_Dialog = 8001,

	Match_Name = 10001,
	GuideStep1 = 10101,
	GuideStep2 = 10102,
	GuideStep3 = 10103,
	GuideStep4 = 10104,
	GuideStep5 = 10105,
	GuideStep6 = 10106,
	GuideStep7 = 10107,
	GuideStep8 = 10108,
	GuideStep9 = 10109,
	GuideStep10 = 10110,
	GuideStep11 = 10111,
} ;
