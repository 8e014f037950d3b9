/*
 * Contract for checking price list XML text and returning every finding as a list.
 */
using System.Collections.Generic;

namespace Draroza.LorveDor.Core.Validator
{
    public interface IPricefileValidate
    {
        List<ValidationResult> ValidatePricefile(string xml);
    }
}
