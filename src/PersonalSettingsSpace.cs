namespace PersonalSettingsSpace
{
    /// <summary>
    /// Nothing of this namespace is used; the type only lets the namespace exist.
    /// </summary>
    internal class PersonalSettings
    {
    }
}
