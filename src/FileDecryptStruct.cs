/// <summary>
/// Defaults mean no inserted bytes; config entries with three fields always set all three members.
/// </summary>
public class FileDecryptStruct
{
    //插入字节数
    public int insertLen = 0;
    //插入字节位置
    public int insertIdx = -1;
    //需要解密文件路径
    public string filePath = "";

    public FileDecryptStruct()
    {

    }
}
