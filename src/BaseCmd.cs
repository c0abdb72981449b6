/// <summary>
/// A message with no body: Connection sends only its head (length 12, serial number, id, 0).
/// </summary>
public class BaseCmd : ICmd
{
    private int typeId;

    public BaseCmd(int typeId)
    {
        this.typeId = typeId;
    }

    public int getTypeId()
    {
        return typeId;
    }

    public void setTypeId(int id)
    {
        typeId = id;
    }
}
