-- The devices' own API (api.svc/it): self-service stations, smart shelves and vendings name
-- themselves by serial number (mon_stations.sn); "the station" is that row, with its library and
-- the library's owner. Station events use the ids listed atop Stations.sql. Lockers (safekeepers,
-- their returns, orders and storage cells) are in TerminalSafekeepers.sql.

-- The libraries of the owner of a login that signed in.
CREATE OR REPLACE FUNCTION public.it_libraries_get(p_owner_id uuid)
RETURNS TABLE (id uuid, name text)
LANGUAGE sql STABLE AS $$
    SELECT l.id, l.name FROM public.lib_libraries l WHERE l.owner_id = p_owner_id ORDER BY l.name, l.id;
$$;

-- Registers a station; for a known serial number new_id is the id it already has.
CREATE OR REPLACE FUNCTION public.it_station_add(p_sn text, p_library_id uuid, p_type_id integer, p_name text,
                                                 INOUT new_id uuid)
LANGUAGE plpgsql AS $$
BEGIN
    SELECT s.id INTO new_id FROM public.mon_stations s WHERE s.sn = p_sn;
    IF NOT FOUND THEN
        INSERT INTO public.mon_stations (id, date_created, name, station_type_id, sn, library_id)
        VALUES (gen_random_uuid(), now(), p_name, p_type_id, p_sn, p_library_id)
        RETURNING id INTO new_id;
    END IF;
END
$$;

CREATE OR REPLACE FUNCTION public.it_station_modify(p_id uuid, p_name text, p_library_id uuid)
RETURNS void
LANGUAGE sql AS $$
    SELECT public.web_station_modify(s.id, p_name, p_library_id, l.owner_id)
    FROM public.mon_stations s JOIN public.lib_libraries l ON l.id = s.library_id WHERE s.id = p_id;
$$;

-- The station as the web's station list shows it.
CREATE OR REPLACE FUNCTION public.it_station_info_get(p_sn text)
RETURNS TABLE (id uuid, name text, sn text, station_type_id integer, station_type_name text, library_id uuid,
               library_name text, ip text, coordinates text, last_update timestamp, date_created timestamp)
LANGUAGE sql STABLE AS $$
    SELECT w.*
    FROM public.mon_stations s
    JOIN public.lib_libraries l ON l.id = s.library_id
    CROSS JOIN LATERAL public.web_stations_get(s.library_id, l.owner_id) w
    WHERE s.sn = p_sn AND w.id = s.id;
$$;

CREATE OR REPLACE FUNCTION public.it_stations_with_coordinates_get(p_sn text)
RETURNS TABLE (id uuid, name text, sn text, station_type_id integer, station_type_name text, library_id uuid,
               library_name text, ip text, coordinates text, last_update timestamp, date_created timestamp)
LANGUAGE sql STABLE AS $$
    SELECT * FROM public.it_station_info_get(p_sn);
$$;

CREATE OR REPLACE FUNCTION public.it_station_type_get(p_sn text)
RETURNS TABLE (id integer, name text)
LANGUAGE sql STABLE AS $$
    SELECT t.id, t.name FROM public.mon_stations s JOIN public.mon_station_types t ON t.id = s.station_type_id
    WHERE s.sn = p_sn;
$$;

-- The station's coordinates, empty when it has none (one row, named as EF reads a list of strings).
CREATE OR REPLACE FUNCTION public.it_coordinates_get(p_sn text)
RETURNS TABLE ("Value" text)
LANGUAGE sql STABLE AS $$
    SELECT coalesce(max(s.coordinates), '') FROM public.mon_stations s WHERE s.sn = p_sn;
$$;

CREATE OR REPLACE FUNCTION public.it_station_config_set(p_sn text, p_config text)
RETURNS void
LANGUAGE sql AS $$
    INSERT INTO public.mon_stations_configs (station_id, config, date_created)
    SELECT s.id, p_config, now() FROM public.mon_stations s WHERE s.sn = p_sn
    ON CONFLICT (station_id) DO UPDATE SET config = excluded.config, date_created = excluded.date_created;
$$;

CREATE OR REPLACE FUNCTION public.it_station_config_get(p_sn text)
RETURNS TABLE (config text)
LANGUAGE sql STABLE AS $$
    SELECT c.config FROM public.mon_stations s JOIN public.mon_stations_configs c ON c.station_id = s.id
    WHERE s.sn = p_sn;
$$;

-- A station's alive ping: logged, counted in mon_stations_monitorings, and the station's last update,
-- address and the time of each part reported working (p_partN true) set to now.
CREATE OR REPLACE FUNCTION public.it_station_states_update(p_sn text, p_part1 boolean, p_part2 boolean,
                                                           p_part3 boolean, p_part4 boolean, p_part5 boolean,
                                                           p_part6 boolean, p_part7 boolean, p_part8 boolean,
                                                           p_part9 boolean, p_part10 boolean, p_part11 boolean,
                                                           p_ip text)
RETURNS void
LANGUAGE sql AS $$
    INSERT INTO public.mon_stations_states_update_logs (date_created, sn) VALUES (now(), p_sn);
    WITH s AS (
        UPDATE public.mon_stations
        SET last_update = now(), ip = p_ip,
            monitor_part1 = CASE WHEN p_part1 THEN now() ELSE monitor_part1 END,
            monitor_part2 = CASE WHEN p_part2 THEN now() ELSE monitor_part2 END,
            monitor_part3 = CASE WHEN p_part3 THEN now() ELSE monitor_part3 END,
            monitor_part4 = CASE WHEN p_part4 THEN now() ELSE monitor_part4 END,
            monitor_part5 = CASE WHEN p_part5 THEN now() ELSE monitor_part5 END,
            monitor_part6 = CASE WHEN p_part6 THEN now() ELSE monitor_part6 END,
            monitor_part7 = CASE WHEN p_part7 THEN now() ELSE monitor_part7 END,
            monitor_part8 = CASE WHEN p_part8 THEN now() ELSE monitor_part8 END,
            monitor_part9 = CASE WHEN p_part9 THEN now() ELSE monitor_part9 END,
            monitor_part10 = CASE WHEN p_part10 THEN now() ELSE monitor_part10 END,
            monitor_part11 = CASE WHEN p_part11 THEN now() ELSE monitor_part11 END
        WHERE sn = p_sn
        RETURNING id)
    INSERT INTO public.mon_stations_monitorings (date_created, station_id) SELECT now(), s.id FROM s;
$$;

-- The enabled, undeleted banners shown on the station whose period (whole days) holds today.
CREATE OR REPLACE FUNCTION public.it_stations_banners_get(p_sn text)
RETURNS TABLE (id integer, name text, date_created timestamp, period_from timestamp, period_to timestamp,
               "interval" integer, image bytea)
LANGUAGE sql STABLE AS $$
    SELECT b.id, b.name, b.date_created, b.period_from, b.period_to, b.interval, b.image
    FROM public.mon_stations s
    JOIN public.mon_stations_banners_tasks t ON t.station_id = s.id
    JOIN public.mon_stations_banners b ON b.id = t.banner_id
    WHERE s.sn = p_sn AND b.is_enabled AND NOT b.is_deleted
      AND (b.period_from IS NULL OR b.period_from::date <= current_date)
      AND (b.period_to IS NULL OR b.period_to::date >= current_date)
    ORDER BY b.id;
$$;

-- A station event. An hourly event (p_is_hour_type) adds its count to the station's row of that
-- event in the current hour; a session end (2) is paired with the station's last unpaired session
-- start (1).
CREATE OR REPLACE FUNCTION public.it_station_event_add(p_sn text, p_event_id integer, p_user_code text,
                                                       p_message text, p_count integer, p_is_hour_type boolean)
RETURNS void
LANGUAGE plpgsql AS $$
DECLARE
    v_station uuid;
    v_hour timestamp := date_trunc('hour', localtimestamp);
BEGIN
    SELECT s.id INTO v_station FROM public.mon_stations s WHERE s.sn = p_sn;
    IF v_station IS NULL THEN
        RETURN;
    END IF;
    IF p_is_hour_type THEN
        UPDATE public.mon_stations_event_histories
        SET count = coalesce(count, 1) + coalesce(p_count, 1)
        WHERE station_id = v_station AND event_id = p_event_id AND date_event = v_hour;
        IF NOT FOUND THEN
            INSERT INTO public.mon_stations_event_histories (station_id, date_event, event_id, message, count, user_code)
            VALUES (v_station, v_hour, p_event_id, p_message, coalesce(p_count, 1), p_user_code);
        END IF;
        RETURN;
    END IF;
    INSERT INTO public.mon_stations_event_histories (station_id, date_event, event_id, message, count, user_code,
                                                     pair_id)
    VALUES (v_station, localtimestamp, p_event_id, p_message, p_count, p_user_code,
            CASE WHEN p_event_id = 2 THEN
                (SELECT h.id FROM public.mon_stations_event_histories h
                 WHERE h.station_id = v_station AND h.event_id = 1
                   AND NOT EXISTS (SELECT 1 FROM public.mon_stations_event_histories e WHERE e.pair_id = h.id)
                 ORDER BY h.date_event DESC, h.id DESC LIMIT 1)
            END);
END
$$;

-- The library's book of that code, added (with that name) when the library has none.
CREATE OR REPLACE FUNCTION public.it_book_id_get(p_library_id uuid, p_book_code text, p_book_name text)
RETURNS integer
LANGUAGE plpgsql AS $$
DECLARE
    v_id integer;
BEGIN
    SELECT b.id INTO v_id FROM public.lib_books b WHERE b.library_id = p_library_id AND b.book_code = p_book_code
    ORDER BY b.id LIMIT 1;
    IF v_id IS NULL THEN
        INSERT INTO public.lib_books (date_created, book_code, book_name, is_book, library_id, is_special)
        VALUES (now(), p_book_code, p_book_name, 1, p_library_id, false)
        RETURNING id INTO v_id;
    END IF;
    RETURN v_id;
END
$$;

-- The owner's patron with that RFID or ABIS code, added (with that name and the code as ABIS code)
-- when the owner has none.
CREATE OR REPLACE FUNCTION public.it_reader_id_get(p_owner_id uuid, p_code text, p_name text)
RETURNS integer
LANGUAGE plpgsql AS $$
DECLARE
    v_id integer;
BEGIN
    SELECT r.id INTO v_id FROM public.rdr_readers r
    WHERE r.owner_id = p_owner_id AND (r.rfid_code = p_code OR r.abis_code = p_code)
    ORDER BY r.id LIMIT 1;
    IF v_id IS NULL THEN
        INSERT INTO public.rdr_readers (date_created, name, abis_code, is_rfid_code_valid, owner_id)
        VALUES (now(), p_name, p_code, false, p_owner_id)
        RETURNING id INTO v_id;
    END IF;
    RETURN v_id;
END
$$;

-- The undeleted book cases of the station's library with their sections.
CREATE OR REPLACE FUNCTION public.it_book_cases_get(p_sn text)
RETURNS TABLE (id integer, name text, section_id integer, section_name text, coordinates text)
LANGUAGE sql STABLE AS $$
    SELECT c.id, c.name, c.book_case_section_id, x.name, c.coordinates
    FROM public.mon_stations s
    JOIN public.bk_book_cases c ON c.library_id = s.library_id AND NOT c.is_deleted
    LEFT JOIN public.bk_book_case_sections x ON x.id = c.book_case_section_id
    WHERE s.sn = p_sn
    ORDER BY c.id;
$$;

-- The stored books of the station's library (in the cells of its undeleted cases), searched in code,
-- name and authors, with where they stand.
CREATE OR REPLACE FUNCTION public.it_book_keeping_search(p_search_string text, p_sn text)
RETURNS TABLE (id integer, book_code text, book_name text, authors_name text, book_case_id integer,
               book_case_name text, coordinates text, book_shelf_name text, cell_number integer)
LANGUAGE sql STABLE AS $$
    SELECT b.id, b.book_code, b.book_name, b.authors_name, c.id, c.name, c.coordinates, sh.name, ce.number
    FROM public.mon_stations s
    JOIN public.lib_books b ON b.library_id = s.library_id
    JOIN public.bk_books k ON k.book_id = b.id
    JOIN public.bk_book_cells ce ON ce.id = k.cell_id
    JOIN public.bk_book_shelves sh ON sh.id = ce.book_shelf_id
    JOIN public.bk_book_cases c ON c.id = sh.book_case_id AND NOT c.is_deleted
    WHERE s.sn = p_sn
      AND (p_search_string IS NULL
           OR concat_ws(' ', b.book_code, b.book_name, b.authors_name) ILIKE '%' || p_search_string || '%')
    ORDER BY b.book_name, b.id;
$$;

-- The stored books matching the words of the search, best first, the first p_rank of them (all when
-- null).
CREATE OR REPLACE FUNCTION public.it_book_full_text_search(p_search_string text, p_sn text, p_rank integer)
RETURNS TABLE (id integer, book_code text, book_name text, authors_name text, book_case_id integer,
               book_case_name text, coordinates text, book_shelf_name text, cell_number integer,
               rank double precision)
LANGUAGE sql STABLE AS $$
    SELECT k.*, ts_rank(v.doc, q.query)::double precision AS rank
    FROM public.it_book_keeping_search(NULL, p_sn) k
    CROSS JOIN LATERAL to_tsvector('simple', concat_ws(' ', k.book_code, k.book_name, k.authors_name)) v(doc)
    CROSS JOIN plainto_tsquery('simple', p_search_string) q(query)
    WHERE v.doc @@ q.query
    ORDER BY rank DESC, k.id
    LIMIT p_rank;
$$;

-- The average and number of the readers' ratings of the library's book of that code (one row, also
-- when unrated).
CREATE OR REPLACE FUNCTION public.it_book_rate_get(p_book_code text, p_sn text)
RETURNS TABLE (book_rate double precision, book_rate_count integer)
LANGUAGE sql STABLE AS $$
    SELECT avg(r.rate)::double precision, count(r.id)::integer
    FROM public.mon_stations s
    JOIN public.lib_books b ON b.library_id = s.library_id AND b.book_code = p_book_code
    JOIN public.lib_book_user_ratings r ON r.book_id = b.id
    WHERE s.sn = p_sn;
$$;

CREATE OR REPLACE FUNCTION public.it_book_rate2_get(p_book_code text, p_sn text)
RETURNS TABLE (book_rate double precision, book_rate_count integer)
LANGUAGE sql STABLE AS $$
    SELECT * FROM public.it_book_rate_get(p_book_code, p_sn);
$$;

-- A reader's rating of a book; the book and the reader are added when unknown.
CREATE OR REPLACE FUNCTION public.it_book_user_rating_add(p_book_code text, p_book_name text, p_user_code text,
                                                          p_user_name text, p_rate integer, p_volume_complete integer,
                                                          p_sn text)
RETURNS void
LANGUAGE sql AS $$
    INSERT INTO public.lib_book_user_ratings (book_id, reader_id, rate, volume_complete, date_created)
    SELECT public.it_book_id_get(s.library_id, p_book_code, p_book_name),
           public.it_reader_id_get(l.owner_id, p_user_code, p_user_name), p_rate, p_volume_complete, now()
    FROM public.mon_stations s JOIN public.lib_libraries l ON l.id = s.library_id
    WHERE s.sn = p_sn;
$$;

CREATE OR REPLACE FUNCTION public.it_books_cache_add_update(p_sn text, p_book_code text)
RETURNS void
LANGUAGE sql AS $$
    SELECT public.bk_books_cache_add_update(s.library_id, p_book_code) FROM public.mon_stations s WHERE s.sn = p_sn;
$$;

-- A smart shelf reports a book: on the shelf (p_is_on_shelf 1) or not, and how often it was taken.
CREATE OR REPLACE FUNCTION public.it_book_shelves_event_add(p_book_code text, p_book_name text, p_is_on_shelf integer,
                                                            p_sn text, p_takes_count integer)
RETURNS void
LANGUAGE plpgsql AS $$
DECLARE
    v_station uuid;
    v_book integer;
BEGIN
    SELECT s.id, public.it_book_id_get(s.library_id, p_book_code, p_book_name) INTO v_station, v_book
    FROM public.mon_stations s WHERE s.sn = p_sn;
    IF v_station IS NULL THEN
        RETURN;
    END IF;
    UPDATE public.mon_book_shelves_stats
    SET is_online = (p_is_on_shelf = 1), count_takes = coalesce(p_takes_count, count_takes)
    WHERE station_id = v_station AND book_id = v_book;
    IF NOT FOUND THEN
        INSERT INTO public.mon_book_shelves_stats (date_created, station_id, book_id, is_online, count_takes)
        VALUES (now(), v_station, v_book, p_is_on_shelf = 1, coalesce(p_takes_count, 0));
    END IF;
END
$$;

CREATE OR REPLACE FUNCTION public.it_smart_shelf_all_books_offline_set(p_sn text)
RETURNS void
LANGUAGE sql AS $$
    UPDATE public.mon_book_shelves_stats t SET is_online = false
    FROM public.mon_stations s WHERE s.sn = p_sn AND t.station_id = s.id;
$$;

CREATE OR REPLACE FUNCTION public.it_smart_shelf_count_takes_reset(p_sn text)
RETURNS void
LANGUAGE sql AS $$
    UPDATE public.mon_book_shelves_stats t SET count_takes = 0
    FROM public.mon_stations s WHERE s.sn = p_sn AND t.station_id = s.id;
$$;

-- The library's books marked special, with their covers.
CREATE OR REPLACE FUNCTION public.it_special_books_get(p_sn text)
RETURNS TABLE (id integer, book_code text, book_name text, authors_name text, description text, cover bytea)
LANGUAGE sql STABLE AS $$
    SELECT b.id, b.book_code, b.book_name, b.authors_name, b.description, c.cover
    FROM public.mon_stations s
    JOIN public.lib_books b ON b.library_id = s.library_id AND b.is_special
    LEFT JOIN public.lib_books_covers c ON c.book_id = b.id
    WHERE s.sn = p_sn
    ORDER BY b.id;
$$;

-- The patrons of the station's owner, with their photos.
CREATE OR REPLACE FUNCTION public.it_readers_get(p_sn text)
RETURNS TABLE (id integer, name text, abis_code text, rfid_code text, serial_number text, email text,
               date_created timestamp, photo bytea)
LANGUAGE sql STABLE AS $$
    SELECT r.id, r.name, r.abis_code, r.rfid_code, r.serial_number, r.email, r.date_created, r.photo
    FROM public.mon_stations s
    JOIN public.lib_libraries l ON l.id = s.library_id
    CROSS JOIN LATERAL public.web_lib_readers_get(l.owner_id, NULL, NULL, NULL, NULL, NULL) r
    WHERE s.sn = p_sn;
$$;

-- One patron of the station's owner: by id when given, else by RFID code.
CREATE OR REPLACE FUNCTION public.it_reader_info_get(p_id integer, p_rfid_code text, p_sn text)
RETURNS TABLE (id integer, date_created timestamp, name text, abis_code text, rfid_code text, serial_number text,
               email text, photo bytea)
LANGUAGE sql STABLE AS $$
    SELECT r.id, r.date_created, r.name, r.abis_code, r.rfid_code, r.serial_number, r.email, r.photo
    FROM public.it_readers_get(p_sn) r
    WHERE CASE WHEN p_id IS NOT NULL THEN r.id = p_id ELSE r.rfid_code = p_rfid_code END;
$$;

-- p_operation 1 adds a patron of the station's owner, 2 edits the owner's patron p_reader_id; new_id
-- returns the patron's id (unchanged when nothing was written).
CREATE OR REPLACE FUNCTION public.it_reader_modify(p_operation integer, p_reader_id integer, p_name text,
                                                   p_abis_code text, p_rfid_code text, p_serial_number text,
                                                   p_email text, p_sn text, INOUT new_id integer)
LANGUAGE plpgsql AS $$
DECLARE
    v_owner uuid;
BEGIN
    SELECT l.owner_id INTO v_owner FROM public.mon_stations s JOIN public.lib_libraries l ON l.id = s.library_id
    WHERE s.sn = p_sn;
    IF v_owner IS NULL
       OR public.web_lib_reader_modify(p_operation, p_reader_id, p_name, p_abis_code, p_rfid_code, p_serial_number,
                                       p_email, NULL, v_owner) = 0 THEN
        RETURN;
    END IF;
    new_id := CASE WHEN p_operation = 1 THEN currval(pg_get_serial_sequence('public.rdr_readers', 'id'))::integer
                   ELSE p_reader_id END;
END
$$;

-- Sets the name, e-mail and screen settings of the owner's patron with that RFID code, added when
-- the owner has none.
CREATE OR REPLACE FUNCTION public.it_reader_info_update(p_rfid text, p_name text, p_email text, p_font_size_id integer,
                                                        p_lang_id integer, p_sn text)
RETURNS void
LANGUAGE plpgsql AS $$
DECLARE
    v_owner uuid;
BEGIN
    SELECT l.owner_id INTO v_owner FROM public.mon_stations s JOIN public.lib_libraries l ON l.id = s.library_id
    WHERE s.sn = p_sn;
    IF v_owner IS NULL THEN
        RETURN;
    END IF;
    UPDATE public.rdr_readers SET name = p_name, email = p_email, fontsize_id = p_font_size_id, lang_id = p_lang_id
    WHERE owner_id = v_owner AND rfid_code = p_rfid;
    IF NOT FOUND THEN
        INSERT INTO public.rdr_readers (date_created, name, rfid_code, email, lang_id, fontsize_id, is_rfid_code_valid,
                                        owner_id)
        VALUES (now(), p_name, p_rfid, p_email, p_lang_id, p_font_size_id, false, v_owner);
    END IF;
END
$$;

-- The active question templates linked (and active) on the station.
CREATE OR REPLACE FUNCTION public.it_gpt_get_active_templates_for_station(p_sn text)
RETURNS TABLE (id integer, question_text text, answer_text text, font_size integer, font_color text,
               border_color text)
LANGUAGE sql STABLE AS $$
    SELECT t.id, t.question_text, t.answer_text, t.font_size, t.font_color, t.border_color
    FROM public.mon_stations s
    JOIN public.gpt_voice_template_stations x ON x.station_id = s.id AND x.is_active
    JOIN public.gpt_voice_response_templates t ON t.id = x.template_id AND t.is_active
    WHERE s.sn = p_sn
    ORDER BY t.id;
$$;

-- A voice question and its answer on the station; when the question is one of the station's active
-- templates (case and outer spaces aside), the template is recorded as used.
CREATE OR REPLACE FUNCTION public.it_gpt_insert_voice_interaction(p_sn text, p_request_text text,
                                                                  p_response_text text, p_session_duration numeric,
                                                                  p_rfid_code text, p_reader_id integer)
RETURNS void
LANGUAGE sql AS $$
    INSERT INTO public.gpt_voice_interactions (station_id, library_id, request_text, response_text, session_duration,
                                               date_created, is_template_used, template_id, rfid_code, reader_id)
    SELECT s.id, s.library_id, p_request_text, p_response_text, coalesce(p_session_duration, 0), now(),
           t.id IS NOT NULL, t.id, p_rfid_code, p_reader_id
    FROM public.mon_stations s
    LEFT JOIN LATERAL (SELECT x.id FROM public.it_gpt_get_active_templates_for_station(p_sn) x
                       WHERE lower(trim(x.question_text)) = lower(trim(p_request_text))
                       ORDER BY x.id LIMIT 1) t ON true
    WHERE s.sn = p_sn;
$$;

CREATE OR REPLACE FUNCTION public.it_visitor_photo_add(p_camera_id integer, p_reader_id integer, p_age integer,
                                                       p_attraction integer, p_beard integer, p_emotion integer,
                                                       p_eyes integer, p_glasses integer, p_mask integer,
                                                       p_mouth integer, p_similarity integer, p_race integer,
                                                       p_sex integer, p_photo bytea, p_full_cadre bytea)
RETURNS void
LANGUAGE sql AS $$
    SELECT public.fd_visitor_photo_add(p_camera_id, p_reader_id, p_age, p_attraction, p_beard, p_emotion, p_eyes,
                                       p_glasses, p_mask, p_mouth, p_similarity, p_race, p_sex, p_photo,
                                       p_full_cadre);
$$;

-- Vending (the station is also the sk_safekeepers row of its id): the books still in its cells, with
-- their rating (rounded average and count).
CREATE OR REPLACE FUNCTION public.it_vending_books_get(p_sn text)
RETURNS TABLE (id integer, vending_station_id uuid, cell_number integer, book_name text, book_code text,
               master_id integer, user_code text, date_in timestamp, book_rate integer, book_rate_count integer)
LANGUAGE sql STABLE AS $$
    SELECT v.id, v.vending_station_id, v.cell_number, v.book_name, v.book_code, v.master_id, v.user_code, v.date_in,
           round(r.book_rate)::integer, r.book_rate_count
    FROM public.mon_stations s
    JOIN public.sk_vending_books v ON v.vending_station_id = s.id AND v.date_out IS NULL
    CROSS JOIN LATERAL public.it_book_rate_get(v.book_code, p_sn) r
    WHERE s.sn = p_sn
    ORDER BY v.cell_number, v.id;
$$;

-- A master puts a book into a cell; new_id returns the record (unchanged for an unknown station).
CREATE OR REPLACE FUNCTION public.it_vending_put_book(p_sn text, p_cell_no integer, p_book_code text,
                                                      p_book_name text, p_master_id integer, INOUT new_id integer)
LANGUAGE plpgsql AS $$
DECLARE
    v_id integer;
BEGIN
    INSERT INTO public.sk_vending_books (vending_station_id, cell_number, book_code, book_name, master_id, date_in)
    SELECT s.id, p_cell_no, p_book_code, p_book_name, p_master_id, now() FROM public.mon_stations s
    WHERE s.sn = p_sn
    RETURNING id INTO v_id;
    new_id := coalesce(v_id, new_id);
END
$$;

-- A reader (p_user_code) takes the book of record p_rec_id out of the station.
CREATE OR REPLACE FUNCTION public.it_vending_take_book(p_sn text, p_rec_id integer, p_user_code text)
RETURNS void
LANGUAGE sql AS $$
    UPDATE public.sk_vending_books v SET user_code = p_user_code, date_out = now()
    FROM public.mon_stations s
    WHERE s.sn = p_sn AND v.vending_station_id = s.id AND v.id = p_rec_id AND v.date_out IS NULL;
$$;

-- A master (p_master_id) takes the book of record p_rec_id back out of the station.
CREATE OR REPLACE FUNCTION public.it_vending_cancel(p_sn text, p_rec_id integer, p_master_id integer)
RETURNS void
LANGUAGE sql AS $$
    UPDATE public.sk_vending_books v SET master_id = coalesce(p_master_id, v.master_id), date_out = now()
    FROM public.mon_stations s
    WHERE s.sn = p_sn AND v.vending_station_id = s.id AND v.id = p_rec_id AND v.date_out IS NULL;
$$;
