/*
 * Passes file opening, creation, existence checks and deletion straight to System.IO.File behind
 * an interface.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Cyritor.Shared.Interfaces.Wrapper;

namespace Cyritor.Shared.Wrapper
{
[ExcludeFromCodeCoverage]
public class FileWrapper : IFileWrapper
{
/// <summary>
/// File.OpenWrite keeps existing content, so shorter writes leave old trailing bytes.
/// </summary>
public Stream OpenWrite(string path)
{
return File.OpenWrite(path);
}

public Stream OpenRead(string path)
{
return File.OpenRead(path);
}

public Stream Create(string path)
{
return File.Create(path);
}

public bool Exists(string path)
{
return File.Exists(path);
}

public void Delete(string path)
{
File.Delete(path);
}
}
}
