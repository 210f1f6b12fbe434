/*
 * Replaces missing or inline PNG avatars on post comments with the "noavatar" placeholder. The
 * same comment objects are returned, in input order, in a new list.
 */
using System;
using System.Collections.Generic;
using CyviMex.Sample.Model;

namespace CyviMex.Sample.Helper
{
    public static class PostCommentsExtension
    {

        #region Method
        public static List<PostComment> AddExtraInfo(this List<PostComment> postComments)
        {
            List<PostComment> outputList = new List<PostComment>();


            foreach (var postComment in postComments)
            {
                    // Any avatar that is null, empty or contains an inline PNG data URI (for
                    // example "data:image/png;base64,...") falls back to the placeholder.
                    if (string.IsNullOrEmpty(postComment.Avatar) || (postComment.Avatar!=null && postComment.Avatar.Contains("data:image/png")))
                        {
                            postComment.Avatar = "noavatar";
                    }
                    

                outputList.Add(postComment);
            }

            return outputList;
        }
        #endregion Method

    }
}
