/*
 * Hub message carrying an instruction, Open by default, with an optional target URL, a title and a
 * further hub message held in FollowOnEventMessage.
 */
using TinyMessenger;

namespace AlmeTix.Shared.Messages
{
    public class MyAccountMessage : ITinyMessage
    {
        public string TargetUrl { get; set; }
        public string Title { get; set; }

        public object Sender { get; }

        public ITinyMessage FollowOnEventMessage { get; set; }

        public MyAccountMessageInstruction Instruction { get; }

        public MyAccountMessage(MyAccountMessageInstruction instruction = MyAccountMessageInstruction.Open)
        {
            Instruction = instruction;
        }
    }
}
