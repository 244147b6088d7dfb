/*
 * Splits a string on any of the given separator characters and hands out the pieces one at a time
 * through hasNext and next. A leading empty piece is skipped and a trailing empty piece is never
 * returned, while empty pieces in the middle are. Example: "a,,b," with "," yields "a", "", "b".
 */
using System;

namespace Commons
{
    /// <summary>
    /// کلاس جدا کننده رشته
    /// در شکل استاندارد جاوا پیاده سازی شده
    /// </summary>
    public class StringTokenizer
    {
        /// <summary>
        /// hasNextToken says whether next may be called, and index points at the piece next will
        /// return; result stays null for null or empty input.
        /// </summary>
        private bool hasNextToken;
        private string[] result;
        private int index = 0;

        /// <summary>
        /// سازنده کلاس
        /// </summary>
        /// <param name="inStr">رشته ورودی</param>
        /// <param name="seperator">کاراکتر جدا کننده</param>
        public StringTokenizer(String inStr, String seperator)
        {
            // if instr is null 
            if (inStr == null)
            {
                hasNextToken = false;
            }

            // if string empty
            else if (inStr.Equals(""))
            {
                hasNextToken = false;

            }
            else
            {
                result = inStr.Split(seperator.ToCharArray());


                if (result.Length > 0)
                {
                    hasNextToken = true;
                    index = 0;

                    // A string that starts with a separator gives an empty first piece, so reading
                    // begins at 1. For a lone separator such as "," both pieces are empty and
                    // nothing is returned.
                    if (result[index].Equals(""))
                    {
                        index = 1;

                        if (result.Length == index)
                        {
                            hasNextToken = false;
                        }

                        if (result.Length == 2)
                        {
                            if (result[1].Equals(""))
                            {
                                hasNextToken = false;
                            }
                        }
                    }

                }
                else
                {
                    hasNextToken = false;

                }

            }
        }

        /// <summary>
        /// آیا خانه بعدی وجود دارد
        /// </summary>
        /// <returns></returns>
        public bool hasNext()
        {
            return this.hasNextToken;
        }

        /// <summary>
        /// گرفتن خانه بعدی
        /// </summary>
        /// <returns></returns>
        public String next()
        {
            if (this.hasNext() == true)
            {
                this.index++;

                if (result.Length == index)
                {
                    hasNextToken = false;
                }

                // Stops before a final empty piece left by a trailing separator.
                if ((result.Length == index + 1) && (result[index].Equals("")))
                {
                    hasNextToken = false;
                }

                return this.result[index - 1];
            }
            else
            {
                throw new Exception("string hasn't next token.");
            }
        }

        /// <summary>
        /// فراخوانی تعدادجواب های تفکیک
        /// </summary>
        /// <returns></returns>
        public  int getCount()
        {
            // Counts the raw pieces, including skipped empty ones, so "a,b," gives 3 although next
            // returns only 2; null or empty input gives 0.
            if (result == null)
                return 0;
            else
                return this.result.Length;
        }
    }
}
