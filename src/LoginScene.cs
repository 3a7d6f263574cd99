/*
 * Startup flow: hides the login UI, initializes DataManager and loads save data, continuing the
 * same way on success or failure. When FenvebexHelper is enabled, it is initialized, permission
 * checks run, and a login starts if one is required. A failed login shows a message and the login
 * UI so ClickLogin can retry. Every successful path ends in StartGame, which reloads save data and
 * opens the main scene.
 */
using UnityEngine;

using QUARORIO;
using QUARORIO.Analytics;

public class LoginScene : EgoScene
{
    public GameObject loginUI;

    protected override void OnShowIng(params object[] arg)
    {
        base.OnShowIng(arg);

        ShowLoginUI(false);

        DataManager.Init();

        DataManager.LoadSaveData(LoadDataSuccess, LoadDataFail);
    }

    private void LoadDataSuccess()
    {
        Debug.Log("存档读取成功！");

        Prepare();
    }

    private void LoadDataFail(string msg)
    {
        // A failed load still proceeds to Prepare, so startup continues with whatever state
        // DataManager holds.
        Debug.Log("存档加载失败！");

        Prepare();
    }

    private void Prepare()
    {
        if (FenvebexHelper.IsEnable)
        {
            //Lilith初始化
            FenvebexHelper.Init();

            FenvebexHelper.CheckPermissions(PermissionsFinish);
        }
        else
        {
            StartGame();
        }
    }

    //权限审核完成
    private void PermissionsFinish()
    {
        StartLogin();
    }

    #region Login Region

    private void StartLogin()
    {
        // Hidden again so a retry from ClickLogin does not leave the button visible during the new
        // attempt.
        ShowLoginUI(false);

        if (FenvebexHelper.IsNeedLogin())
        {
            FenvebexHelper.StartLogin(LoginFinish, LoginFail);
        }
        else
        {
            StartGame();
        }
    }

    private void LoginFinish()
    {
        MessageBoard.Show(DialogId.loginSuccessMsg);

        StartGame();
    }

    private void LoginFail()
    {
        MessageBoard.Show(DialogId.loginFailMsg);

        ShowLoginUI(true);
    }

    private void ShowLoginUI(bool show)
    {
        loginUI.SetActive(show);
    }

    public void ClickLogin()
    {
        StartLogin();
    }

    #endregion

    private void StartGame()
    {
        LoginSuccess();
    }

    private void LoginSuccess() 
    {
		Ego.ReloadSaveData ();
		EgoManager.Current.GotoMainScene ();
    }
}
