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
        /// Escapes quotes first and the ampersand last.
        /// </summary>
        public static string ReplaceUnsafeChars(string source) {
            source = source.Replace("'", "&apos;");
            source = source.Replace("\"", "&quot;");
            source = source.Replace("&", "&amp;");
     
            return source;
        }
    }
}
