namespace A
{
    /// <summary>
    /// A regulation's required player cards for the lineup. PitchRegulationChecker only keeps the
    /// list; no field of it is read.
    /// </summary>
    [JsonSerializable]
    public class PitchNeedTotalPcFootballer
    {
        public PitchNeedTotalPcFootballer()
        {
        }
    }
}
