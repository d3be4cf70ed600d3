/*
 * Writes a base64-encoded file into a folder, creating the folder first if it is missing.
 */
namespace BLL.Recruitment.Helper
{
    public class LocalStorageManagement
    {
        public void SaveFile(string folder, string base64, string fileName)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, fileName), Convert.FromBase64String(base64));
        }
    }
}
