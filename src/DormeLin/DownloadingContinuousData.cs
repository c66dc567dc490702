namespace DormeLin
{
    /// <summary>
    /// Plain mutable state holder with public fields and no logic; callers must update the index
    /// fields themselves as a download advances.
    /// </summary>
    class DownloadingContinuousData
    {
        public bool is_downloading;
        public ushort num_files; // number of files available
        public ushort current_file_idx; // current file idx.
        public uint current_fragment_idx;   // Current index we're downloading
        /// <summary>
        /// Defaults to empty rather than null.
        /// </summary>
        public string save_file_to_path = ""; // Will save the current file to this name
        public MessageContinuousSampleInfo current_file_info = new MessageContinuousSampleInfo(); // holds current file's info
    }



}
