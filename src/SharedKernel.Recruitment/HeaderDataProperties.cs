/*
 * Static, process-wide current language; it starts at 0, which matches neither Arabic nor English.
 */
using SharedKernel.Global;

namespace SharedKernel.Recruitment
{
    public static class HeaderDataProperties
    {
        public static Languages CurrentLanguage { get; set; }
        public static bool IsArabicLanguage => CurrentLanguage == Languages.Arabic;
    }
}
