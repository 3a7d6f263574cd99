/*
 * Stores save data as one file under the app's persistent data folder, named after
 * DataManager.UserId, or "savedata" when that is empty. Loading first copies any existing file to
 * a backup folder under a timestamped name. It then reads the file and hands the bytes, or an
 * empty string, to SetSaveData. Saving writes ByteData between Saving and SaveEnd, then passes the
 * text form to a record helper.
 */
using UnityEngine;

/// <summary>
/// PC平台保存数据
/// </summary>
public class SaveDataForPC : BaseSaveData
{

    protected override void OnLoadDataHandle()
    {
        if (FileControll.FileExist(FilePath))
        {
            Debug.Log("发现存档：" + FilePath);
            if (!FileControll.FolderExist(BackupFolderPath))
            {
                FileControll.CreateFolder(BackupFolderPath);
            }
            // Backup names have minute precision and overwrite is allowed, so two loads in the
            // same minute share one backup file.
            FileControll.CopyFile(FilePath, BackupFilePath, true);
        }
        else
        {
            Debug.Log("未找到存档文件：" + FilePath);
        }

        // Read even when the file was missing; a null result loads an empty cache through the
        // string path.
        byte[] data = FileControll.ReadFile(FilePath);

        if (data != null)
        {
            SetSaveData(data);
        }
        else
        {
            SetSaveData(string.Empty);
        }
        Debug.Log("读取存档成功：" + FilePath + "===数据量:" + (data != null ? data.Length : 0));
    }

    protected override void OnSaveDataHandle()
    {
        // Sets isSaving so Update starts no overlapping save until SaveEnd.
        Saving();

        if (!FileControll.FolderExist(FolderPath))
        {
            FileControll.CreateFolder(FolderPath);
        }

        FileControll.WriteFile(FilePath, ByteData);
        
        SaveSuccess();

        SaveEnd();

        FenvebexHelper.SaveRecord(StringData);
    }

    //文件根目录
    string FolderPath { get { return BaseFolderPath + "/savedatas"; } }

    string BackupFolderPath { get { return BaseFolderPath + "/savedatas_backup"; } }

    string BaseFolderPath
    {
        get
        {
            return Application.persistentDataPath;
        }
    }

    string FilePath { get { return FolderPath + "/" + FileName + ".sav"; } }

    string BackupFilePath
    {
        get
        {
            System.DateTime nowTime = System.DateTime.Now;
            // Year, month, day, hour and minute are concatenated without padding or separators.
            string timeString = string.Format("{0}{1}{2}{3}{4}{5}", string.Empty, nowTime.Year, nowTime.Month, nowTime.Day, nowTime.Hour, nowTime.Minute);
            return BackupFolderPath + "/" + FileName + "_" + timeString + ".sav";
        }
    }

    static string FileName
    {
        get
        {
            string fileName = string.Empty;
            fileName = DataManager.UserId;
            string thisFileName = "savedata_" + fileName;
            // A null or empty id gives "savedata.sav"; otherwise, e.g., id "u1" gives
            // "savedata_u1.sav".
            if (string.IsNullOrEmpty(fileName))
            {
                thisFileName = "savedata";
            }
            return thisFileName;
        }
    }
}
