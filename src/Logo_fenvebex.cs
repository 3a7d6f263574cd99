/*
 * Publisher splash screen. It shows publishInfo unless FenvebexHelper reports an empty platform or
 * "google", fades in, holds two seconds, fades out and loads the Logo scene.
 */
using UnityEngine;

public class Logo_fenvebex : BaseObject
{
    public CameraFade cameraFade;
    public GameObject publishInfo;

    protected override void OnStart()
    {
        base.OnStart();

        // Shown by default, so any platform string not listed in the switch displays publishInfo.
        bool showPublish = true;
        string platform = FenvebexHelper.GetPlatformType();
        Debug.Log("Current Fenvebex Platform:[" + platform + "]");

        switch (platform)
        {
            case "":
            case "google":
                showPublish = false;
                break;
        }

        publishInfo.SetActive(showPublish);

        DarkToLight();
    }

    private void DarkToLight()
    {
        cameraFade.DarkToLight(1f,ShowFinish);
    }

    private void ShowFinish()
    {
        Invoke("Dismiss", 2f);
    }

    private void Dismiss()
    {
        cameraFade.LightToDark(1f, NextLevel);
    }

    private void NextLevel()
    {
        Application.LoadLevel("Logo");
    }
}
