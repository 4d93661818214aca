-- Face detection: recorders (fd_devices), their cameras (fd_device_cameras), logs (fd_logs) and the
-- visitor photos the cameras take (fd_visitors_photos with fd_visitors_values and
-- fd_visitors_full_cadres).

-- A visitor photo with its values and full frame. The stations' own API (it_visitor_photo_add)
-- stores its photos through this function too.
CREATE OR REPLACE FUNCTION public.fd_visitor_photo_add(p_camera_id integer, p_reader_id integer, p_age integer,
                                                       p_attraction integer, p_beard integer, p_emotion integer,
                                                       p_eyes integer, p_glasses integer, p_mask integer,
                                                       p_mouth integer, p_similarity integer, p_race integer,
                                                       p_sex integer, p_photo bytea, p_full_cadre bytea)
RETURNS void
LANGUAGE plpgsql AS $$
DECLARE
    v_id integer;
BEGIN
    INSERT INTO public.fd_visitors_photos (camera_id, reader_id, date_created, photo)
    VALUES (p_camera_id, p_reader_id, now(), p_photo)
    RETURNING id INTO v_id;

    INSERT INTO public.fd_visitors_values (visitor_photo_id, age, attraction, beard, emotion, eyes, glasses, mask,
                                           mouth, similarity, race, sex)
    VALUES (v_id, coalesce(p_age, 0), coalesce(p_attraction, 0), coalesce(p_beard, 0), coalesce(p_emotion, 0),
            coalesce(p_eyes, 0), coalesce(p_glasses, 0), coalesce(p_mask, 0), coalesce(p_mouth, 0),
            coalesce(p_similarity, 0), coalesce(p_race, 0), coalesce(p_sex, 0));

    IF p_full_cadre IS NOT NULL THEN
        INSERT INTO public.fd_visitors_full_cadres (visitor_photo_id, full_cadre) VALUES (v_id, p_full_cadre);
    END IF;
END
$$;
