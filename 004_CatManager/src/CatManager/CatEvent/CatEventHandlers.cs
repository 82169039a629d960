/*
 * Delegate types for the CatManager events. Each one names the argument class its handler
 * receives. Those taking plain EventArgs pass no data beyond the sender.
 */
using System;

namespace CatManager.CatEvent
{
    /// <summary>
    /// The delegates of the events whose arguments are in CatEvent.cs.
    /// </summary>
    public delegate void MessageTextEventHandler(object sender, MessageTextEventArgs e);

    public delegate void DisplayEventHandler(object sender, EventArgs e);

    public delegate void UpdateUserEventHandler(object sender, UserEventArgs e);

    public delegate void DeleteAccountEventHandler(object sender, EventArgs e);

    public delegate void DatetimeEventHandler(object sender, DateTimeEventArgs e);

    public delegate void CancelThreadEventHandler(object sender, EventArgs e);

    public delegate void FilterEventHandler(object sender, FilterEventArgs e);
}
