/*
 * Lists the award items tied to a cup campaign type and achievement hurdle.
 */
using System.Collections.Generic;

[JsonSerializable]
public class GetCampaignItem
{
    public int cup_campaign_type;
    public int achieve_hurdle;
    public List<AwardItem> award_items;
}
