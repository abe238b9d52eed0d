namespace EasyDirect.UI.CyreNia.Localization
{
    using System.CodeDom.Compiler;
    
    [GeneratedCode("Resources.tt", "$Revision: 1 $")]
    public enum ResourceIdentifier
    {
        
        Resource0001 = 1,
                
        Resource0002 = 2,
                
        Resource0003 = 3,
                
        Resource0004 = 4,
                
        Resource0005 = 5,
                
        Resource0006 = 6,
                
        Resource0007 = 7,
                
        Resource0008 = 8,
                
        Resource0009 = 9,
                
        Resource0010 = 10,
                
        Resource0011 = 11,
                
        Resource0012 = 12,
                
        Resource0013 = 13,
                
        Resource0014 = 14,
                
        Resource0015 = 15,
                
        Resource0016 = 16,
                
        Resource0017 = 17,
                
        Resource0018 = 18,
                
        Resource0019 = 19,
                
        Resource0020 = 20,
                
        Resource0021 = 21,
                
        Resource0022 = 22,
                
        Resource0023 = 23,
                
        Resource0024 = 24,
                
        Resource0025 = 25,
                
        Resource0026 = 26,
                
        Resource0027 = 27,
                
        Resource0028 = 28,
                
        Resource0029 = 29,
                
        Resource0030 = 30,
                
        Resource0031 = 31,
                
        Resource0032 = 32,
                
        Resource0033 = 33,
                
        Resource0034 = 34,
                
        Resource0035 = 35,
                
        Resource0036 = 36,
                
        Resource0037 = 37,
                
        Resource0038 = 38,
                
        Resource0039 = 39,
                
        Resource0040 = 40,
                
        Resource0041 = 41,
                
        Resource0042 = 42,
                
        Resource0043 = 43,
                
        Resource0044 = 44,
                
        Resource0045 = 45,
                
        Resource0046 = 46,
                
        Resource0047 = 47,
                
        Resource0048 = 48,
                
        Resource0049 = 49,
                
        Resource0050 = 50,
                
        Resource0051 = 51,
                
        Resource0052 = 52,
                
        Resource0053 = 53,
                
        Resource0054 = 54,
                
        Resource0055 = 55,
                
        Resource0056 = 56,
                
        Resource0057 = 57,
                
        Resource0058 = 58,
                
        Resource0059 = 59,
                
        Resource0060 = 60,
                
        Resource0061 = 61,
                
        Resource0062 = 62,
                
        Resource0063 = 63,
                
        Resource0064 = 64,
                
        Resource0065 = 65,
                
        Resource0066 = 66,
                
        Resource0067 = 67,
                
        Resource0068 = 68,
                
        Resource0069 = 69,
                
        Resource0070 = 70,
                
        Resource0071 = 71,
                
        Resource0072 = 72,
                
        Resource0073 = 73,
                
        Resource0074 = 74,
                
        Resource0075 = 75,
                
        Resource0076 = 76,
                
        Resource0077 = 77,
                
        Resource0078 = 78,
                
        Resource0079 = 79,
                
        Resource0080 = 80,
                
        Resource0081 = 81,
                
        Resource0082 = 82,
                
        Resource0083 = 83,
                
        Resource0084 = 84,
                
        Resource0085 = 85,
                
        Resource0086 = 86,
                
        Resource0087 = 87,
                
        Resource0088 = 88,
                
        Resource0089 = 89,
                
        Resource0090 = 90,
                
        Resource0091 = 91,
                
        Resource0092 = 92,
                
        Resource0093 = 93,
                
        Resource0094 = 94,
                
        Resource0095 = 95,
                
        Resource0096 = 96,
                
        Resource0097 = 97,
                
        Resource0098 = 98,
                
        Resource0099 = 99,
                
        Resource0100 = 100,
                
        Resource0101 = 101,
                
        Resource0102 = 102,
                
        Resource0103 = 103,
                
        Resource0104 = 104,
                
        Resource0105 = 105,
                
        Resource0106 = 106,
                
        Resource0107 = 107,
                
        Resource0108 = 108,
                
        Resource0109 = 109,
                
        Resource0110 = 110,
                
        Resource0111 = 111,
                
        Resource0112 = 112,
                
        Resource0113 = 113,
                
        Resource0114 = 114,
                
        Resource0115 = 115,
                
        Resource0116 = 116,
                
        Resource0117 = 117,
                
        Resource0118 = 118,
                
        Resource0119 = 119,
                
        Resource0120 = 120,
                
        Resource0121 = 121,
                
        Resource0122 = 122,
                
        Resource0123 = 123,
                
        Resource0124 = 124,
                
        Resource0125 = 125,
                
        Resource0126 = 126,
                
        Resource0127 = 127,
                
        Resource0128 = 128,
                
        Resource0129 = 129,
                
        Resource0130 = 130,
                
        Resource0131 = 131,
                
        Resource0132 = 132,
                
        Resource0133 = 133,
                
        Resource0134 = 134,
                
        Resource0135 = 135,
                
        Resource0136 = 136,
                
        Resource0137 = 137,
                
        Resource0138 = 138,
                
        Resource0139 = 139,
                
        Resource0140 = 140,
                
        Resource0141 = 141,
                
        Resource0142 = 142,
                
        Resource0143 = 143,
                
        Resource0144 = 144,
                
        Resource0145 = 145,
                
        Resource0146 = 146,
                
        Resource0147 = 147,
                
        Resource0148 = 148,
                
        Resource0149 = 149,
                
        Resource0150 = 150,
                
        Resource0151 = 151,
                
        Resource0152 = 152,
                
        Resource0153 = 153,
                
        Resource0154 = 154,
                
        Resource0155 = 155,
                
        Resource0156 = 156,
                
        Resource0157 = 157,
                
        Resource0158 = 158,
                
        Resource0159 = 159,
                
        Resource0160 = 160,
                
        Resource0161 = 161,
                
        Resource0162 = 162,
                
        Resource0163 = 163,
                
        Resource0164 = 164,
                
        Resource0165 = 165,
                
        Resource0166 = 166,
                
        Resource0167 = 167,
                
        Resource0168 = 168,
                
        Resource0169 = 169,
                
        Resource0170 = 170,
                
        Resource0171 = 171,
                
        Resource0172 = 172,
                
        Resource0173 = 173,
                
        Resource0174 = 174,
                
        Resource0175 = 175,
                
        Resource0176 = 176,
                
        Resource0177 = 177,
                
        Resource0178 = 178,
                
        Resource0179 = 179,
                
        Resource0180 = 180,
                
        Resource0181 = 181,
                
        Resource0182 = 182,
                
        Resource0183 = 183,
                
        Resource0184 = 184,
                
        Resource0185 = 185,
                
        Resource0186 = 186,
                
        Resource0187 = 187,
                
        Resource0188 = 188,
                
        Resource0189 = 189,
                
        Resource0190 = 190,
                
        Resource0191 = 191,
                
        Resource0192 = 192,
                
        Resource0193 = 193,
                
        Resource0194 = 194,
                
        Resource0195 = 195,
                
        Resource0196 = 196,
                
        Resource0197 = 197,
                
        Resource0198 = 198,
                
        Resource0199 = 199,
                
        Resource0200 = 200,
                
        Resource0201 = 201,
                
        Resource0202 = 202,
                
        Resource0203 = 203,
                
        Resource0204 = 204,
                
        Resource0205 = 205,
                
        Resource0206 = 206,
                
        Resource0207 = 207,
                
        Resource0208 = 208,
                
        Resource0209 = 209,
                
        Resource0210 = 210,
                
        Resource0211 = 211,
                
        Resource0212 = 212,
                
        Resource0213 = 213,
                
        Resource0214 = 214,
                
        Resource0215 = 215,
                
        Resource0216 = 216,
                
        Resource0217 = 217,
                
        Resource0218 = 218,
                
        Resource0219 = 219,
                
        Resource0220 = 220,
                
        Resource0221 = 221,
                
        Resource0222 = 222,
                
        Resource0223 = 223,
                
        Resource0224 = 224,
                
        Resource0225 = 225,
                
        Resource0226 = 226,
                
        Resource0227 = 227,
                
        Resource0228 = 228,
                
        Resource0229 = 229,
                
        Resource0230 = 230,
                
        Resource0231 = 231,
                
        Resource0232 = 232,
                
        Resource0233 = 233,
                
        Resource0234 = 234,
                
        Resource0235 = 235,
                
        Resource0236 = 236,
                
        Resource0237 = 237,
                
        Resource0238 = 238,
                
        Resource0239 = 239,
                
        Resource0240 = 240,
                
        Resource0241 = 241,
                
        Resource0242 = 242,
                
        Resource0243 = 243,
                
        Resource0244 = 244,
                
        Resource0245 = 245,
                
        Resource0246 = 246,
                
        Resource0247 = 247,
                
        Resource0248 = 248,
                
        Resource0249 = 249,
                
        Resource0250 = 250,
                
        Resource0251 = 251,
                
        Resource0252 = 252,
                
        Resource0253 = 253,
                
        Resource0254 = 254,
                
        Resource0255 = 255,
                
        Resource0256 = 256,
                
        Resource0257 = 257,
                
        Resource0258 = 258,
                
        Resource0259 = 259,
                
        Resource0260 = 260,
                
        Resource0261 = 261,
                
        Resource0262 = 262,
                
        Resource0263 = 263,
                
        Resource0264 = 264,
                
        Resource0265 = 265,
                
        Resource0266 = 266,
                
        Resource0267 = 267,
                
        Resource0268 = 268,
                
        Resource0269 = 269,
                
        Resource0270 = 270,
                
        Resource0271 = 271,
                
        Resource0272 = 272,
                
        Resource0273 = 273,
                
        Resource0274 = 274,
                
        Resource0275 = 275,
                
        Resource0276 = 276,
                
        Resource0277 = 277,
                
        Resource0278 = 278,
                
        Resource0279 = 279,
                
        Resource0280 = 280,
                
        Resource0281 = 281,
                
        Resource0282 = 282,
                
        Resource0283 = 283,
                
        Resource0284 = 284,
                
        Resource0285 = 285,
                
        Resource0286 = 286,
                
        Resource0287 = 287,
                
        Resource0288 = 288,
                
        Resource0289 = 289,
                
        Resource0290 = 290,
                
        Resource0291 = 291,
                
        Resource0292 = 292,
                
        Resource0293 = 293,
                
        Resource0294 = 294,
                
        Resource0295 = 295,
                
        Resource0296 = 296,
                
        Resource0297 = 297,
                
        Resource0298 = 298,
                
        Resource0299 = 299,
                
        Resource0300 = 300,
                
        Resource0301 = 301,
                
        Resource0302 = 302,
                
        Resource0303 = 303,
                
        Resource0304 = 304,
                
        Resource0305 = 305,
                
        Resource0306 = 306,
                
        Resource0307 = 307,
                
        Resource0308 = 308,
                
        Resource0309 = 309,
                
        Resource0310 = 310,
                
        Resource0311 = 311,
                
        Resource0312 = 312,
                
        Resource0313 = 313,
                
        Resource0314 = 314,
                
        Resource0315 = 315,
                
        Resource0316 = 316,
                
        Resource0317 = 317,
                
        Resource0318 = 318,
                
        Resource0319 = 319,
                
        Resource0320 = 320,
                
        Resource0321 = 321,
                
        Resource0322 = 322,
                
        Resource0323 = 323,
                
        Resource0324 = 324,
                
        Resource0325 = 325,
                
        Resource0326 = 326,
                
        Resource0327 = 327,
                
        Resource0328 = 328,
                
        Resource0329 = 329,
                
        Resource0330 = 330,
                
        Resource0331 = 331,
                
        Resource0332 = 332,
                
        Resource0333 = 333,
                
        Resource0334 = 334,
                
        Resource0335 = 335,
                
        Resource0336 = 336,
                
        Resource0337 = 337,
                
        Resource0338 = 338,
                
        Resource0339 = 339,
                
        Resource0340 = 340,
                
        Resource0341 = 341,
                
        Resource0342 = 342,
                
        Resource0343 = 343,
                
        Resource0344 = 344,
                
        Resource0345 = 345,
                
        Resource0346 = 346,
                
        Resource0347 = 347,
                
        Resource0348 = 348,
                
        Resource0349 = 349,
                
        Resource0350 = 350,
                
        Resource0351 = 351,
                
        Resource0352 = 352,
                
        Resource0353 = 353,
                
        Resource0354 = 354,
                
        Resource0355 = 355,
                
        Resource0356 = 356,
                
        Resource0357 = 357,
                
        Resource0358 = 358,
                
        Resource0359 = 359,
                
        Resource0360 = 360,
                
        Resource0361 = 361,
                
        Resource0362 = 362,
                
        Resource0363 = 363,
                
        Resource0364 = 364,
                
        Resource0365 = 365,
                
        Resource0366 = 366,
                
        Resource0367 = 367,
                
        Resource0368 = 368,
                
        Resource0369 = 369,
                
        Resource0370 = 370,
                
        Resource0371 = 371,
                
        Resource0372 = 372,
                
        Resource0373 = 373,
                
        Resource0374 = 374,
                
        Resource0375 = 375,
                
        Resource0376 = 376,
                
        Resource0377 = 377,
                
        Resource0378 = 378,
                
        Resource0379 = 379,
                
        Resource0380 = 380,
                
        Resource0381 = 381,
                
        Resource0382 = 382,
                
        Resource0383 = 383,
                
        Resource0384 = 384,
                
        Resource0385 = 385,
                
        Resource0386 = 386,
                
        Resource0387 = 387,
                
        Resource0388 = 388,
                
        Resource0389 = 389,
                
        Resource0390 = 390,
                
        Resource0391 = 391,
                
        Resource0392 = 392,
                
        Resource0393 = 393,
                
        Resource0394 = 394,
                
        Resource0395 = 395,
                
        Resource0396 = 396,
                
        Resource0397 = 397,
                
        Resource0398 = 398,
                
        Resource0399 = 399,
                
        Resource0400 = 400,
                
        Resource0401 = 401,
                
        Resource0402 = 402,
                
        Resource0403 = 403,
                
        Resource0404 = 404,
                
        Resource0405 = 405,
                
        Resource0406 = 406,
                
        Resource0407 = 407,
                
        Resource0408 = 408,
                
        Resource0409 = 409,
                
        Resource0410 = 410,
                
        Resource0411 = 411,
                
        Resource0412 = 412,
                
        Resource0413 = 413,
                
        Resource0414 = 414,
                
        Resource0415 = 415,
                
        Resource0416 = 416,
                
        Resource0417 = 417,
                
        Resource0418 = 418,
                
        Resource0419 = 419,
                
        Resource0420 = 420,
                
        Resource0421 = 421,
                
        Resource0422 = 422,
                
        Resource0423 = 423,
                
        Resource0424 = 424,
                
        Resource0425 = 425,
                
        Resource0426 = 426,
                
        Resource0427 = 427,
                
        Resource0428 = 428,
                
        Resource0429 = 429,
                
        Resource0430 = 430,
                
        Resource0431 = 431,
                
        Resource0432 = 432,
                
        Resource0433 = 433,
                
        Resource0434 = 434,
                
        Resource0435 = 435,
                
        Resource0436 = 436,
                
        Resource0437 = 437,
                
        Resource0438 = 438,
                
        Resource0439 = 439,
                
        Resource0440 = 440,
                
        Resource0441 = 441,
                
        Resource0442 = 442,
                
        Resource0443 = 443,
                
        Resource0444 = 444,
                
        Resource0445 = 445,
                
        Resource0446 = 446,
                
        Resource0447 = 447,
                
        Resource0448 = 448,
                
        Resource0449 = 449,
                
        Resource0450 = 450,
                
        Resource0451 = 451,
                
        Resource0452 = 452,
                
        Resource0453 = 453,
                
        Resource0454 = 454,
                
        Resource0455 = 455,
                
        Resource0456 = 456,
                
        Resource0457 = 457,
                
        Resource0458 = 458,
                
        Resource0459 = 459,
                
        Resource0460 = 460,
                
        Resource0461 = 461,
                
        Resource0462 = 462,
                
        Resource0463 = 463,
                
        Resource0464 = 464,
                
        Resource0465 = 465,
                
        Resource0466 = 466,
                
        Resource0467 = 467,
                
        Resource0468 = 468,
                
        Resource0469 = 469,
                
        Resource0470 = 470,
                
        Resource0471 = 471,
                
        Resource0472 = 472,
                
        Resource0473 = 473,
                
        Resource0474 = 474,
                
        Resource0475 = 475,
                
        Resource0476 = 476,
                
        Resource0477 = 477,
                
        Resource0478 = 478,
                
        Resource0479 = 479,
                
        Resource0480 = 480,
                
        Resource0481 = 481,
                
        Resource0482 = 482,
                
        Resource0483 = 483,
                
        Resource0484 = 484,
                
        Resource0485 = 485,
                
        Resource0486 = 486,
                
        Resource0487 = 487,
                
        Resource0488 = 488,
                
        Resource0489 = 489,
                
        Resource0490 = 490,
                
        Resource0491 = 491,
                
        Resource0492 = 492,
                
        Resource0493 = 493,
                
        Resource0494 = 494,
                
        Resource0495 = 495,
                
        Resource0496 = 496,
                
        Resource0497 = 497,
                
        Resource0498 = 498,
                
        Resource0499 = 499,
                
        Resource0500 = 500,
                
        Resource0501 = 501,
                
        Resource0502 = 502,
                
        Resource0503 = 503,
                
        Resource0504 = 504,
                
        Resource0505 = 505,
                
        Resource0506 = 506,
                
        Resource0507 = 507,
                
        Resource0508 = 508,
                
        Resource0509 = 509,
                
        Resource0510 = 510,
                
        Resource0511 = 511,
                
        Resource0512 = 512,
                
        Resource0513 = 513,
                
        Resource0514 = 514,
                
        Resource0515 = 515,
                
        Resource0516 = 516,
                
        Resource0517 = 517,
                
        Resource0518 = 518,
                
        Resource0519 = 519,

        // Named members used by [LocalizableDescription] on enums in 003 and 011; each is another
        // name for the resource that holds its caption.
        EasyDirect_UI_Common_FilterTypes_None = Resource0236,

        EasyDirect_UI_Common_FilterTypes_BetweenDateTime = Resource0237,

        EasyDirect_UI_Common_FilterTypes_LastNumberOfDays = Resource0238,

        Enums_FilterTypes_Today = Resource0259,

        DialogCreatePdfReportGeneratePdfPleaseEnterYourText = Resource0336,

        DialogCreatePdfReportGeneratePdfDate = Resource0334,

        DialogCreatePdfReportGeneratePdfTime = Resource0335,

        DialogCreatePdfReportGeneratePdfDateTime = Resource0051,

        InstrumentInfoViewModelInstrumentType = Resource0158,

        DialogAddInstrumentDeviceSerialNumber = Resource0028,

        GlobalDescriptionsInstrumentName = Resource0027,
    }
}
