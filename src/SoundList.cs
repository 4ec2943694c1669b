/// <summary>SoundMN._soundSource 순서</summary>
public enum SoundList
{
    Dev_Biyong_Eat = 12
}
