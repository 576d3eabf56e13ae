using System;

namespace Talvevan
{
    /// <summary>
    /// Invoked when a transaction finishes, with the finished transaction.
    /// </summary>
    public delegate void Callback(Transaction Trans);
}
