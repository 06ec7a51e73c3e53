// Stand-in for ComponentOne's C1.Win.C1FlexGrid (not served).
using System;

namespace C1.Win.C1FlexGrid
{
    [Flags]
    public enum ScrollFlags { None = 0, DelayedScroll = 1, AlwaysVisible = 2, ShowScrollTips = 4 }
}
