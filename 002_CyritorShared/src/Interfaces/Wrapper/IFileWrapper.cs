using System.IO;

namespace Cyritor.Shared.Interfaces.Wrapper
{
    public interface IFileWrapper
    {
        Stream OpenWrite(string path);

        Stream OpenRead(string path);

        Stream Create(string path);

        bool Exists(string path);

        void Delete(string path);
    }
}
