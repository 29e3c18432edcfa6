/*
 * Names the four ways proxy settings can be chosen: none, auto-detected, manual, or system.
 */
namespace IxneNex
{
    public enum ProxySettingsType
    {
        NoProxy,
        AutoDetectProxy,
        ManualProxy,
        SystemProxy
    }
}
