/*
 * MyAccountMessage subtype that always carries the Open instruction and is excluded from code
 * coverage.
 */
using System.Diagnostics.CodeAnalysis;
using TinyMessenger;

namespace AlmeTix.Shared.Messages
{
    [ExcludeFromCodeCoverage]
    public class BrariTraMyAccountMessage : MyAccountMessage
    {
        public BrariTraMyAccountMessage() : base(MyAccountMessageInstruction.Open)
        {
           
        }
    }
}
