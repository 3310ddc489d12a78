/*
 * Event data with a string Message, received by the no-fill handler in AdsLoading.
 */
using System;

public class AdRewardFacebookFailedWithNofill : EventArgs
{
    public string Message {get; set;}
}
