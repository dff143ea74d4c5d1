using System;
using System.Collections.Generic;
using System.Text;

namespace RSP_Shared.Lists
{
    /// <summary>
    /// This class holds a list of tags, this is used by the main radio list and should never really change
    /// Radio stations that are new should just add a tag the list if there are any, but the TagsList
    /// should just be so big that it doesnt matter. The idea is to have a list that has all of the tags
    /// that are in our user contributed list so that it can be downloaded as a whole
    /// so the main list (stations) will only ever have short tags pointing to categorie items
    /// in this list instead of always tags of the entire tag name 
    /// 
    /// (such as Tag: 'Adult Contempoary' and Tag:  'Godspell' when it can instead have Tag: '23' and Tag: '55'
    /// instead
    /// </summary>
    public class TagsList
    {
        public struct stTagItem
        {
            public string TagName;
            public int TagNameHash;
            public eTagType TagType;

            public stTagItem(string _TagName, eTagType _TagType)
            {
                this.TagName = _TagName;
                this.TagNameHash = _TagName.GetHashCode();
                this.TagType = _TagType;
            }
        }

        public enum eTagType
        {
            Unkown,
            Language,
            Content
        };

        List<stTagItem> gList;
        int gRevisionNumber;

        /// <summary>
        /// Creates the new TagsList, also sets the RevisionNumber to 1
        /// </summary>
        public TagsList()
        {
            gList = new List<stTagItem>();
            gRevisionNumber = 1;
        }

        /// <summary>
        /// The current recision of the TagsList, this only goes up when items are added
        /// </summary>
        public int RevisionNumber
        {
            get { return gRevisionNumber; }
        }

        public int Count
        {
            get { return this.gList.Count; }
        }

        public void Clear()
        {
            lock (gList)
            {
                gList.Clear();
            }
        }

        /// <summary>
        /// Gets a single Tag item
        /// </summary>
        /// <param name="Index">The index of the item</param>
        /// <returns>A TagItem</returns>
        public stTagItem GetItem(int Index)
        {
            lock (gList)
            {
                return gList[Index];
            }
        }

        /// <summary>
        /// This will get a single TagType
        /// </summary>
        /// <param name="Index">The index of the TagType</param>
        /// <returns>The TagType</returns>
        public eTagType GetItemType(int Index)
        {
            lock (gList)
            {
                return gList[Index].TagType;
            }
        }

        /// <summary>
        /// Adds a new TagItem to the list. If its already there it returns the index instead
        /// </summary>
        /// <param name="TagName">The name of the tag without any unpermitted caracters</param>
        /// <param name="TagType">The type of tag, would be either Language or Content</param>
        /// <returns>The index of the new tag (returns the tags index if its already added)</returns>
        public int AddItem(string TagName, eTagType TagType)
        {
            stTagItem TempItem = new stTagItem(TagName, TagType);

            int Result = GetItemIndex(TagName);
            if (Result != -1)
            {
                return Result;
            }

            lock (gList)
            {
                gList.Add(TempItem);
                gRevisionNumber += 1;

                return gList.Count - 1;
            }
        }

        /// <summary>
        /// Replaces the tag at a Index location, this is normally used only when recieving a full tag list package
        /// </summary>
        /// <param name="Index">The index where to put the item</param>
        /// <param name="TagItem">The new TagItem to insert at that index</param>
        public void ReplaceAt(int Index, stTagItem TagItem)
        {
            lock (gList)
            {
                gRevisionNumber += 1;
                gList[Index] = TagItem;
            }
        }

        /// <summary>
        /// Gets the Index of a single Tag item by its TagName
        /// </summary>
        /// <param name="TagName">TagName to search and look for</param>
        /// <returns>Index of the item, else -1 if not found</returns>
        public short GetItemIndex(string TagName)
        {
            short Result = -1;
            int TagHash = TagName.GetHashCode();

            lock (gList)
            {
                for (int x = 0; x < gList.Count; x++)
                {
                    if (gList[x].TagNameHash == TagHash && gList[x].TagName == TagName)
                    {
                        Result = (short)x;
                        break;
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Will take a list of tags and make them a string for inserting into the radio station list, would be for export
        /// to a file, or for sending over the internet
        /// </summary>
        /// <param name="TagList">A list of Shorts that are indexes into the TagList</param>
        /// <returns>A string with comma seperated values of the TagList</returns>
        public string GetTagsString(List<short> TagList)
        {
            if (TagList == null || TagList.Count == 0)
            {
                return "";
            }

            StringBuilder TagsString = new StringBuilder(TagList.Count * 8);
            lock (gList)
            {
                for (int x = 0; x < TagList.Count; x++)
                {
                    TagsString.Append(TagList[x] + ",");
                }
            }

            if (TagsString.Length > 0)
            {
                TagsString.Remove(TagsString.Length - 1, 1);
            }

            return TagsString.ToString();
        }

        /// <summary>
        /// A quick way to take a string of tags seperated by commas and turn them into a structure for the main radio list
        /// </summary>
        /// <param name="TagsString">The comma seperated values of tags</param>
        /// <returns>A list of shorts that can be put into a main radio stations list</returns>
        public List<short> GetTagsFromString(string TagsString)
        {
            List<short> Tags = new List<short>();
            if (TagsString == null || TagsString.Length == 0)
            {
                return Tags;
            }

            string[] TagIndexes = TagsString.Split(',');
            if (TagIndexes == null || TagIndexes.Length == 0)
            {
                return Tags;
            }

            for (int x = 0; x < TagIndexes.Length; x++)
            {
                short TagIndex;
                if (Int16.TryParse(TagIndexes[x], out TagIndex) == false)
                {
                    TagIndex = -1;
                }

                if (TagIndex != -1)
                {
                    Tags.Add(TagIndex);
                }
            }

            return Tags;
        }
    }
}
