// Stand-in for the NativeShare plug-in: the device's share sheet logs the file and text it is
// handed and keeps the last share.
using UnityEngine;

public class NativeShare
{
    public static string sharedFile, sharedText;
    string file, text;

    public NativeShare AddFile(string filePath)
    {
        file = filePath;
        return this;
    }

    public NativeShare SetText(string shareText)
    {
        text = shareText;
        return this;
    }

    public void Share()
    {
        sharedFile = file;
        sharedText = text;
        Debug.Log("Share sheet: " + file + " | " + text);
    }
}
