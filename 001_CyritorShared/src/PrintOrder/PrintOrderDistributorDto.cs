/*
 * One recipient of a print order, with a user name, a company name, an address and integer
 * document quantities, serialized by key.
 */
using System.Collections.Generic;
using MessagePack;

namespace Cyritor.Shared.PrintOrder
{
  [MessagePackObject()]
  public class PrintOrderDistributorDto
  {
    [Key(0)]
    public string UserName { get; set; }

    [Key(1)]
    public string CompanyName { get; set; }

    [Key(2)]
    public string Address { get; set; }

    [Key(3)]
    public List<int> DocumentQuantities { get; set; }
  }
}
