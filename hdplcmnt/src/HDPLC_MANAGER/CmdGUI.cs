namespace HDPLC_MANAGER
{
    /// <summary>
    /// ExtCmdLogをControlにRedirectするためのCallback
    /// </summary>
    public delegate void DelegateExtCmdLogCallback(NotifyExtCmdLogEvent ev);
   
}
