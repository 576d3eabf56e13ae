/*
 * Declares a callback type that takes one string of contents and returns nothing.
 */
using System;

namespace Talvevan.IxvaTix
{
    public delegate void CompleteCallback(String Contents);
}
