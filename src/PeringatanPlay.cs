/// <summary>
/// The popup of the play screen.
/// </summary>
public class PeringatanPlay : Peringatan
{
    public static new PeringatanPlay instance;

    protected override void Awake()
    {
        instance = this;
    }
}
