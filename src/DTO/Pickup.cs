/*
 * Pairs a Constant.PICK_UP kind with an integer value, both writable after construction.
 */
namespace DTO
{
    public class Pickup
    {
        public Pickup(Constant.PICK_UP mType, int mValue)
        {
            this.mType = mType;
            this.mValue = mValue;
        }
        public Constant.PICK_UP mType { get; set; }
        public int mValue { get; set; }
    }
}
