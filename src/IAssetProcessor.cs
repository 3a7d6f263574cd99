/// <summary>
/// Pre- and post-processing hooks for textures and audio; the sprite hook also receives the
/// texture's sprite array.
/// </summary>
public interface IAssetProcessor
{
    void OnPreprocessTexture();
    void OnPostprocessTexture(UnityEngine.Texture2D texture);

    void OnPreprocessAudio();
    void OnPostprocessAudio(UnityEngine.AudioClip audio);

    void OnPostprocessSprites(UnityEngine.Texture2D texture, 
        UnityEngine.Sprite[] sprites);
}
