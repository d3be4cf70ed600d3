/*
 * Fixed English messages for survey validation: a duplicate name and a row that other data still
 * uses.
 */
namespace Models.AdditionalHR.Survey.Resource
{
    public static class SurveyRes
    {
        public static string NameAlreadyExist => "The name already exists.";
        public static string ArabicNameAlreadyExist => "The Arabic name already exists.";
        public static string MsgCantDeleteThisRow => "This row cannot be deleted: other data uses it.";
    }
}
