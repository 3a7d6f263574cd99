/*
 * Previews the active capture from CaptureManager and lets the player share it or save it as a
 * PNG. The preview is refreshed each time the window opens. Both buttons go through SaveImg, which
 * writes the texture into the isoland2 folder under the persistent data path. SaveImg returns the
 * file path, or an empty string when there is no texture or the write throws.
 */
using System;
using UnityEngine;


public class CaptureWindow : EgoWindow {

    public UITexture itemIcon;
	public UIWidget btnUIWidget;
	public UIWidget closeUIWidget;
	public GameObject shareBtn;
	public GameObject downloadBtn;
	public UIGrid shareGrid;
	public float scale = 0.3f;

	
	protected override void OnAwake() {
		base.OnAwake();
		shareBtn.SetActive(true);
		// The download button appears only where Config.SupportShareDownload allows it.
		downloadBtn.SetActive(Config.SupportShareDownload);
		// Asks the grid to lay out again after the buttons' visibility has changed.
		shareGrid.repositionNow = true;
	}

	protected override void OnShowIng(params object[] arg) {
		base.OnShowIng(arg);

		UpdateItems();
	}



	#region buttons

	/// <summary>
	/// Saves first because sharing needs a file on disk; an empty path shows the failure message
	/// instead of sharing.
	/// </summary>
	public void ClickShareBtn() {
		string path = SaveImg();
		if (string.IsNullOrEmpty(path) == false) {
            FenvebexHelper.ShareImage(path, UserData.CurrentLanguage);
        } else {
            MessageBoard.Show(DialogId.captureFailMsg, MessageBoard.MessageType.error);
        }
	}

	void OpenSavaFolder() {
		EgoTool.RevealInFinder(CaptureSaveFolder);
	}

	public void ClickDownLoadBtn() {
		if (string.IsNullOrEmpty(SaveImg())) {
			MessageBoard.Show(DialogId.captureFailMsg, MessageBoard.MessageType.error);
		} else {
			MessageBoard.Show(DialogId.captureSuccessMsg);
		}
	}

	#endregion

	#region other

	string SaveImg() {

		Texture2D text = CaptureManager.ActiveTexture;
		if (text != null) {
			byte[] data = text.EncodeToPNG();
			DateTime now = DateTime.Now;
			// The name joins year, month, day, hour, minute and second with no padding or
			// separators.
			string name = string.Format("{0}{1}{2}{3}{4}{5}{6}", string.Empty, now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);

			string folderPath = CaptureSaveFolder;

			string path = folderPath + "/isoland2_" + name + ".png";
			Debug.Log("保存截屏路径：" + path);
			try {
				FileControll.WriteFile(path, data);
				return path;
			} catch (Exception) {
				return string.Empty;
            }
		} else {
            return string.Empty;
        }
	}

	/// <summary>
	/// Creates the folder on first use, so the write in SaveImg can go straight into it.
	/// </summary>
	string CaptureSaveFolder {
		get {
            string folderPath = Application.persistentDataPath + "/isoland2";
            if (!FileControll.FolderExist(folderPath)) {
                FileControll.CreateFolder(folderPath);
            }
            return folderPath;
		}
	}

	void UpdateItems() {
        UpdateText(CaptureManager.ActiveTexture);

		btnUIWidget.Update();
		closeUIWidget.Update();
	}

	void UpdateText(Texture2D text) {
        itemIcon.mainTexture = text;
        itemIcon.width = (int)(text.width * scale);
        itemIcon.height = (int)(text.height * scale);

    }

	#endregion
}
