/*
 * Holds a footballer id, item id and skill slot number as three public fields, set once by the
 * constructor.
 */
namespace Network
{
	public class cRequestGiveSkill
	{
		public	long	mUserFootballerId;
		public	int		mItemId;
		public	int		mSkillSlotNumber;
		public cRequestGiveSkill(long in_user_footballer_id,int in_item_id,int in_skill_slot_number)
		{
			this.mUserFootballerId=in_user_footballer_id;
			this.mItemId=in_item_id;
			this.mSkillSlotNumber=in_skill_slot_number;
		}
	}
}
