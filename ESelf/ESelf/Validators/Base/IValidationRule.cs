/*
 * ValidatableObject lists a rule's message whenever Check returns false.
 */
namespace ESelf.Validators.Base
{
    public interface IValidationRule<T>
    {
        bool Check(T value);
    }
}
