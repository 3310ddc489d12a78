/*
 * EventArgs subclass carrying one settable string Message for ad event handlers.
 */
using System;


public class AdFailedToLoadEventArgs : EventArgs
{
    public string Message { get; set; }
}
