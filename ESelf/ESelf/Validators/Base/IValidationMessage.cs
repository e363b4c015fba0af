/*
 * Rules that also implement this give ValidatableObject its error text.
 */
namespace ESelf.Validators.Base
{
    public interface IValidationMessage
    {
        string ValidationMessage { get; }
    }
}
