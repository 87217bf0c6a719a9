/*
 * Gives the two instructions, Open and Close, that a my-account message can carry.
 */
namespace AlmeTix.Shared.Messages
{
    public enum MyAccountMessageInstruction { Open, Close}
}
