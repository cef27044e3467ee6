/*
 * Enumerates the four kinds of content a share can carry.
 */
using System;

namespace RenteTo.SDK.Windows.Platform.Commands
{
    public enum ShareContentType
    {
        Link,
        Text,
        Image,
        Object
    }
}
