/*
 * Plain data types: a Question struct of seven string fields, and a camera-follow enumeration
 * whose trailing MAX member counts its three real modes.
 */
using UnityEngine;

//科目一-考试项目的相关数据结构 开始
namespace RENTALIO
{
    public struct Question
    {
        public string text;
        public string answer;
        public string image;
        public string a;
        public string b;
        public string c;
        public string d;
    }

    public enum CarCameraFollowType
    {
        normal,
        back,
        up,
        MAX
    }
}
//科目一-考试项目的相关数据结构 结束
