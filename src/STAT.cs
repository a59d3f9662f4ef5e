/// <summary>
/// Type of Hero.stat; the field is never read or written.
/// </summary>
public class STAT
{
}
