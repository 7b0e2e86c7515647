/// <summary>
/// Holds the firing settings that the base part carries, with no behaviour of its own.
/// </summary>
public class ShootType
{
    public float cooldown;
    public float spread;
    public float amount;
}
