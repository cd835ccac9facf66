/*
 * Top-level print order payload. It holds document version ids, the creator, a list of
 * distributors, a processing setting and a free-text comment under keys 0 to 4.
 */
using System.Collections.Generic;
using MessagePack;

namespace Cyritor.Shared.PrintOrder
{
  [MessagePackObject()]
  public class PrintOrderDto
  {
    [Key(0)]
    public List<string> DocumentVersions { get; set; }

    [Key(1)]
    public PrintOrderCreatorDto Creator { get; set; }

    [Key(2)]
    public List<PrintOrderDistributorDto> Distributors { get; set; }

    [Key(3)]
    public PrintOrderProcessing Processing { get; set; }

    [Key(4)]
    public string Comment { get; set; }
  }
}
