using UnityEngine;

public struct SSSdkIndex
{
    public string projectName;
    public int korean;
    public int english;
    public int japanese;
    public int chineseS;
    public int chinessT;
    public int etc;
}
public struct SSSdkInfo
{
    public string projectName;
    public string url;
    /// <summary>
    /// Holds raw image bytes, and copies of the struct share this array.
    /// </summary>
    public byte[] imageUrl;
    public string etc;
    public string language;
}
