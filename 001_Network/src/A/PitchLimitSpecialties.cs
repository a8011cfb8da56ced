namespace A
{
    /// <summary>
    /// How many lineup players of one specialty a regulation allows.
    /// </summary>
    [JsonSerializable]
    public class PitchLimitSpecialties
    {
        public int pc_footballer_specialty_id;
        public int limit_value;

        public PitchLimitSpecialties()
        {
        }
    }
}
