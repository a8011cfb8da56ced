namespace A
{
    /// <summary>
    /// A regulation's limit on the lineup's specialties in total. PitchRegulationChecker only
    /// keeps the list; no field of it is read.
    /// </summary>
    [JsonSerializable]
    public class PitchLimitTotalSpecialties
    {
        public PitchLimitTotalSpecialties()
        {
        }
    }
}
