/*
 * Static, process-wide current language, English unless set, shared by every request and thread.
 */
using SharedKernel.Global;

namespace SharedKernel.PMS
{
    public static class HeaderDataProperties
    {
        public static Languages CurrentLanguage { get; set; } = Languages.English;
        public static bool IsArabicLanguage => CurrentLanguage == Languages.Arabic;
    }
}
