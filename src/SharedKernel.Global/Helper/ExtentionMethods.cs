/*
 * Renders a string as a Razor template against a model through one shared, memory-cached
 * RazorLight engine, blocking until done; the text is its own cache key, and null or empty text
 * comes back unchanged.
 */
using RazorLight;

namespace SharedKernel.Global.Helper
{
    public static class ExtentionMethods
    {
        private static readonly RazorLightEngine Engine = new RazorLightEngineBuilder()
            .UseEmbeddedResourcesProject(typeof(ExtentionMethods))
            .UseMemoryCachingProvider()
            .Build();

        public static string RazorParse<T>(this string template, T model)
        {
            if (string.IsNullOrEmpty(template))
                return template;
            return Engine.CompileRenderStringAsync(template, template, model).GetAwaiter().GetResult();
        }
    }
}
