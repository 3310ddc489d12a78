/*
 * Event data with a string Message, received by the handler in AdsLoading that restarts the
 * countdown.
 */
using System;

public class AdRewardTried3TimesFailedToLoad : EventArgs
{
    public string Message {get; set;}
}
