/*
 * Key names used to look up ConfigParameter rows by their ConfigKey.
 */
namespace DAL.PMS
{
    public static class ConfigParametersKeys
    {
        public static string EvaluatorNumStartCompetencySignature => "EvaluatorNumStartCompetencySignature";
    }
}
