/*
 * Holds three unsigned 32-bit fields, src, attr and dataSize, as one value type.
 */
using System;

namespace ObriNix {
  struct VideoInfo {
    public UInt32 src;
    public UInt32 attr;
    public UInt32 dataSize;
  };
}
