namespace DarkTonic.MasterAudio {
    public static class UtilStrings {
        /// <summary>
        /// Null and empty input both return an empty string.
        /// </summary>
        public static string TrimSpace(string untrimmed) {
            if (string.IsNullOrEmpty(untrimmed)) {
                return string.Empty;
            }

            return untrimmed.Trim();
        }

        /// <summary>
        /// Escapes the ampersand first, so the entities added for quotes keep theirs.
        /// </summary>
        public static string ReplaceUnsafeChars(string source) {
            source = source.Replace("&", "&amp;");
            source = source.Replace("'", "&apos;");
            source = source.Replace("\"", "&quot;");
     
            return source;
        }
    }
}
