using System;

/// <summary>
/// The player the character is interacting with, and the exchange between them.
/// </summary>
public class CharInteractInfo
{
    public int Id { get; set; }
    public Guid ExchangeId { get; set; }
}
