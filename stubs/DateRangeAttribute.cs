// Stand-in for MVCControlsToolkit.DataAnnotations.DateRangeAttribute, which can't be had here.
using System;
using System.ComponentModel.DataAnnotations;

namespace MVCControlsToolkit.DataAnnotations
{
    /// <summary>
    /// Fails a date before the DateTime property named by DynamicMinimum or after the one named by
    /// DynamicMaximum, both read from the validated object when it validates.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DateRangeAttribute : ValidationAttribute
    {
        public string DynamicMinimum { get; set; }
        public string DynamicMaximum { get; set; }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            object container = validationContext.ObjectInstance;
            DateTime date = (DateTime)value;
            DateTime min = (DateTime)container.GetType().GetProperty(DynamicMinimum).GetValue(container, null);
            DateTime max = (DateTime)container.GetType().GetProperty(DynamicMaximum).GetValue(container, null);
            if (date >= min && date <= max) return ValidationResult.Success;
            return new ValidationResult(string.Format("{0} must be between {1:d} and {2:d}.",
                validationContext.DisplayName, min, max));
        }
    }
}
