// Folder an AudioParam is filed under, for filtering in the editor.
public enum AudioFolder
{
}
