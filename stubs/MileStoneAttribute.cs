// Stand-in for MVCControlsToolkit.DataAnnotations.MileStoneAttribute, which can't be had here.
using System;

namespace MVCControlsToolkit.DataAnnotations
{
    /// <summary>Marks a property that a DateRange reads as one of its bounds.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MileStoneAttribute : Attribute
    {
    }
}
