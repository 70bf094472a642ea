/*
 * Two tokenizer modes: Default with value 0 and Search with value 1.
 */
namespace JiebaNet.Segmenter.Common
{
    internal enum TokenizerMode
    {
        Default = 0,
        Search = 1
    }
}
