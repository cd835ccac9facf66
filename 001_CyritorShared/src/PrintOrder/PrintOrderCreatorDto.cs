/*
 * Ordering side of a print order: a delivery address, a delivery method and a list of integer
 * document quantities under keys 0 to 2.
 */
using System.Collections.Generic;
using MessagePack;

namespace Cyritor.Shared.PrintOrder
{
  [MessagePackObject()]
  public class PrintOrderCreatorDto
  {
    [Key(0)]
    public string Address { get; set; }

    [Key(1)]
    public DeliveryMethod DeliveryMethod { get; set; }

    [Key(2)]
    public List<int> DocumentQuantities { get; set; }
  }
}
