/*
 * Carries a file's bytes together with descriptive values such as type, size, name, upload time
 * and uploader, all as field-backed properties with no validation.
 */
using System;

namespace Models
{
    public class FileEntity
    {
        private int attachmentID;

        public int AttachmentID
        {
            get { return attachmentID; }
            set { attachmentID = value; }
        }
        private string fileType;

        public string FileType
        {
            get { return fileType; }
            set { fileType = value; }
        }
        /// <summary>
        /// FileSize is set separately from FileContent, so nothing keeps it equal to
        /// FileContent.Length, and as an int it cannot exceed int.MaxValue (2,147,483,647).
        /// </summary>
        private int fileSize;

        public int FileSize
        {
            get { return fileSize; }
            set { fileSize = value; }
        }
        /// <summary>
        /// The getter returns the same array reference the setter received, so a caller's changes
        /// to the array contents appear in this object; it is null until set.
        /// </summary>
        private Byte[] fileContent;

        public Byte[] FileContent
        {
            get { return fileContent; }
            set { fileContent = value; }
        }
        private string comId;

        public string ComId
        {
            get { return comId; }
            set { comId = value; }
        }
        private int attachmentTypeId;

        public int AttachmentTypeId
        {
            get { return attachmentTypeId; }
            set { attachmentTypeId = value; }
        }
        private string attachmentName;

        public string AttachmentName
        {
            get { return attachmentName; }
            set { attachmentName = value; }
        }
        private DateTime upLoadTime;

        public DateTime UpLoadTime
        {
            get { return upLoadTime; }
            set { upLoadTime = value; }
        }
        private int upLoadUser;

        public int UpLoadUser
        {
            get { return upLoadUser; }
            set { upLoadUser = value; }
        }
    }
}
