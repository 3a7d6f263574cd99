/*
 * Logo screen that preloads MainScene in the background while the logo animation plays. It
 * switches scenes only once both the delayed dismiss and the load are done, whichever finishes
 * last.
 */
using UnityEngine;
using System.Collections;

public class Logo : BaseObject
{
    public CameraFade cameraFade;
    public SKAnimTrigger skAnimTrigger;

    private AsyncOperation operation;
    /// <summary>
    /// isLoadingFinish and needSwitch let Dismiss and the load coroutine meet, so whichever
    /// finishes second calls StartGame.
    /// </summary>
    private bool isLoadingFinish = false;
    private bool needSwitch = false;
  
    protected override void OnStart()
    {
        base.OnStart();
		StartLoadGame ();
    }

	private void StartLoadGame(){
		skAnimTrigger.TurnOn ();

		StartLoadingGame ();
	}

	public void AnimFinish(){
        // Dismiss runs two seconds after this call.
        Invoke("Dismiss", 2f);
	}

    private void Dismiss()
    {
        if (isLoadingFinish)
        {
            StartGame();
        }
        else
        {
            needSwitch = true;
        }
    }

    #region load

    private void StartLoadingGame()
    {
        StopCoroutine("LoadingLevelHandle");
        StartCoroutine("LoadingLevelHandle", "MainScene");
    }

    private IEnumerator LoadingLevelHandle(string level)
    {
        yield return new WaitForEndOfFrame();
        operation = Application.LoadLevelAsync(level);

        // Activation is held back so the scene loads to 0.9 progress but does not switch until
        // NextLevel allows it.
        operation.allowSceneActivation = false;

        while (operation.progress <= 0.9f)
        {
            yield return null;

            if (operation.progress >= 0.9f)
            {
                break;
            }
        }
        isLoadingFinish = true;

        if (needSwitch)
        {
            StartGame();
        }

        yield return operation;
    }

    #endregion

    private void StartGame()
    {
        StartCoroutine("NextLevel");
    }

    private IEnumerator NextLevel()
    {
        LightToDark();
        // Fades to dark over one second before letting the loaded scene activate.
        yield return new WaitForSeconds(1f);

        operation.allowSceneActivation = true;

        yield return null;
    }

    private void LightToDark()
    {
        cameraFade.LightToDark(1f,null);
    }
}
