/*
 * Options screen where sliders read and write the stored music and sound volumes, language items
 * pick the current language, and the redeem and phone-link buttons appear only when the helper
 * checks allow. languages, languageItems and iconItems are parallel arrays matched by index.
 * Showing or hiding a button flags the grid to lay out again.
 */
using UnityEngine;

public class OptionScene : EgoScene {
    public EgoUISlider musicSlider;
    public EgoUISlider audioSlider;

    public LanguageId[] languages;
    public LanguageItem[] languageItems;
    public GameObject[] iconItems;
    public SpriteRenderer selectIcon;
    public GameObject redeemBtn;
    public GameObject linkPhoneBtn;
    public UIGrid btnGrid;

    private LanguageItem selectItem;

    protected override void OnAwake () {
        base.OnAwake();

        musicSlider.value = EgoTool.musicVolume;
        musicSlider.ForceUpdate();

        // The handler is added only after the slider is set, so a change raised during setup
        // reaches no handler.
        EventDelegate.Add(musicSlider.onChange, MusicValueChange);

        audioSlider.value = NGUITools.soundVolume;
        audioSlider.ForceUpdate();

        EventDelegate.Add(audioSlider.onChange, AudioValueChange);

        UpdateBtnState();
    }

    protected override void OnEnable() {
        base.OnEnable();

        // An unknown current language gives -1 and leaves the selection as it is; passing false
        // marks the item without a sound or a second write of the language.
        int index = System.Array.IndexOf(languages, UserData.CurrentLanguage);
        if (index >= 0) {
            SelectLanguage(languageItems[index], false);
        }
    }

    void UpdateBtnState(){
        redeemBtn.SetActive( FenvebexHelper.CheckCanRedeem() );

        ShowLinkPhoneBtn( FenvebexHelper.CheckNeedShowLinkPhoneBtn() );

        UpdateGrid();
    }

    public void OnClickRedeemBtn(){
        FenvebexHelper.RedeemGiftCode();
    }

    public void OnClickLinkBtn(){
        // LinkPhoneFinish runs when linking completes and hides the link button.
        FenvebexHelper.LinkPhoneNum( LinkPhoneFinish );
    }

    void LinkPhoneFinish(){
        ShowLinkPhoneBtn( false );
    }

    void ShowLinkPhoneBtn( bool show ){
        linkPhoneBtn.SetActive( show );
        UpdateGrid();
    }

    void UpdateGrid() {
        // This flag makes the grid reposition its children, closing any gap left by a hidden
        // button.
        btnGrid.repositionNow = true;
    }

    public void OnLanguageClick(LanguageItem item) {
        SelectLanguage(item, true);
    }

    void ChangeLanguage(LanguageId language) {
        UserData.CurrentLanguage = language;
    }

    void SelectLanguage(LanguageItem item, bool changeLanguage) {
        if (selectItem != null) {
            selectItem.Select(false);
        }

        selectItem = item;
        item.Select(true, selectIcon.transform);

        // The item's position in languageItems picks both the icon and the language; an index of
        // -1 hides every icon.
        int index = System.Array.IndexOf(languageItems, item);
        ChangeIcon(index);
        if (changeLanguage) {
            AudioSystem.PlayAudioWith(AudioId.ChangeLanguage);
            ChangeLanguage(languages[index]);
        }
    }

    void ChangeIcon(int index) {
        int len = iconItems.Length;
        for (int i = 0; i < len; i ++) {
            GameObject obj = iconItems[i];
            obj.SetActive(index == i);
        }
    }

    void MusicValueChange() {
        EgoTool.musicVolume = musicSlider.value;
    }

    void AudioValueChange() {
        NGUITools.soundVolume = audioSlider.value;
        DataManager.SetData("Sound", NGUITools.soundVolume);
    }
}
