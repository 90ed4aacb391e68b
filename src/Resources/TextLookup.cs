namespace BRITEREX.Resources
{
    /// <summary>
    /// The product's hidden string table. Its strings are not decoded and no plain text is put in
    /// their place: each key is answered as its own text, so key 102 reads "102".
    /// </summary>
    public static class TextLookup
    {
        public static string ol99ukmDA(int key)
        {
            return key.ToString();
        }
    }
}
