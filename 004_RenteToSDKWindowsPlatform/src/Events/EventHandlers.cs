/*
 * Delegate types for reporting exceptions and for raising argument-free events.
 */
using System;

namespace RenteTo.SDK.Windows.Platform.Events
{
    public delegate void ExceptionThrownEventHandler(object sender, Exception exception);

    public delegate void RawEventHandler();
}
