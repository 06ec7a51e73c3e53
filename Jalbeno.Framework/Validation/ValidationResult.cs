/*
 * Keeps its own copy of the error messages it is given; the result is valid only when that copy is
 * empty.
 */
using System.Collections.Generic;

namespace Jalbeno.Framework.Validation
{
    public class ValidationResult
    {
        public ValidationResult(IEnumerable<string> validationErrors)
        {
            ValidationErrors = new List<string>(validationErrors);
        }

        public IList<string> ValidationErrors { get; }

        public bool IsValid => ValidationErrors.Count == 0;
    }
}
