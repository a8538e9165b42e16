/// <summary>
/// The popup of the registration form.
/// </summary>
public class PeringatanRegister : Peringatan
{
    public static new PeringatanRegister instance;

    protected override void Awake()
    {
        instance = this;
    }
}
