/*
 * Holds two unsigned 16-bit fields, bufferSize and iReadCmnd, as one value type.
 */
using System;

namespace ObriNix {
  struct Site {
    public UInt16 bufferSize;
    public UInt16 iReadCmnd;
  }
}
